/*
 * On a pointer press, restarts every linked ColoredTextMaker: each one's coroutines are stopped
 * and its handle cleared first, so SpeakerButtonPressed always takes its start branch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BeginColoringTextOnclick : MonoBehaviour, IPointerDownHandler
{
    public ColoredTextMaker[] coloredTextMakers;
    public void OnPointerDown(PointerEventData eventData)
    {
        BeginColoring();
    }

    public void BeginColoring(bool wasPaused = false)
    {
        for (int i = 0; i < coloredTextMakers.Length; i++)
        {
            coloredTextMakers[i].StopAllCoroutines();
            coloredTextMakers[i].colorTextCoroutine = null;
            coloredTextMakers[i].SpeakerButtonPressed(wasPaused);
        }
    }
}
