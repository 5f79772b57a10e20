/*
 * Contract for building players from team avatar sprites and for receiving the answer count, time
 * limit and dice or coin results.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICreatePlayers
{
    void CreateThePlayers(List<Sprite> TeamAvatars);
    void ChangeInNumberOfPossibleAnswers(int possibleAnswers);
    void SetTimeLimit(int timeLimit);
    void ReceiveDiceOrCoinResult(int value);
}
