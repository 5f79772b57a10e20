/*
 * Steps a scrollbar by AddValue on each mouse-wheel event, up for a positive vertical delta and
 * down otherwise, clamped to 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WordSearchVerticalScroll : MonoBehaviour, IScrollHandler
{
    public float AddValue = 0.01f;

    public Scrollbar scrollbar;

    public void OnScroll(PointerEventData eventData)
    {
        if (eventData.scrollDelta.y > 0)
        {
            // With AddValue 0.01, a value of 0.995 is past 0.99, so it is set to 1 instead of
            // going over.
            if (scrollbar.value > (1.0f - AddValue))
                scrollbar.value = 1.0f;
            else
                scrollbar.value += AddValue;
        }
        else
        {
            if (scrollbar.value < AddValue)
                scrollbar.value = 0.0f;
            else
                scrollbar.value -= AddValue;
        }
    }
}
