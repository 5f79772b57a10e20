/*
 * Contract for a grammar game's hit checks, answer handling and ending with a victory flag.
 */
using UnityEngine;

public interface IGrammarGame
{
    bool ObjectHit(GameObject myObject);
    void EndGame(bool isvictory);
    void AnswerGiven(int index);
}
