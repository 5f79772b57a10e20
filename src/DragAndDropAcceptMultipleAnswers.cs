/*
 * Holds a slot's second accepted answer index and whether Show All lists it.
 */
using UnityEngine;

public class DragAndDropAcceptMultipleAnswers : MonoBehaviour
{

    public bool includeMeInShowAll = false;
    public int additionalCorrectAnswer = -1;
}
