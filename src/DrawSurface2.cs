/*
 * Forwards pointer input on one drawing panel, identified by PanelID, to a Drawable2, and shares
 * that object's ScrollBar1 between strokes and wheel input. During a stroke the scrollbar is
 * locked and its value saved, then restored on release, so a stroke leaves the scroll position
 * where it started. Wheel input nudges the scrollbar and, through isScrolling, briefly blocks new
 * strokes and area entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawSurface2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IDragHandler, IScrollHandler
{
    public int PanelID;
    public FreeDraw.Drawable2 drawable2;
    private bool isScrolling = false;
    private float initialScrollValue;
    
    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses within the 0.1-second scroll window are ignored, so no stroke starts and the
        // scrollbar stays interactable.
        if (!isScrolling)
        {
            if (drawable2 != null)
            {
                initialScrollValue = drawable2.ScrollBar1.value;
                drawable2.ScrollBar1.interactable = false;
                drawable2.BrushDown(PanelID);
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isScrolling && drawable2 != null)
        {
            drawable2.PenEnteredNewArea(PanelID);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
            if (drawable2 != null)
            {
                drawable2.BrushUp();
                drawable2.ScrollBar1.value = initialScrollValue;
                drawable2.ScrollBar1.interactable = true;
            }
    }

    public void OnScroll(PointerEventData eventData)
    {
        isScrolling = true;

        // Each wheel notch moves a tenth of the scroll range, and every result is clamped to [0,1].
        if (eventData.scrollDelta.y > 0)
        {
            drawable2.ScrollBar1.value = Mathf.Clamp(drawable2.ScrollBar1.value + 0.1f, 0f, 1f);
        }
        else if (eventData.scrollDelta.y < 0)
        {
            drawable2.ScrollBar1.value = Mathf.Clamp(drawable2.ScrollBar1.value - 0.1f, 0f, 1f);
        }

        // Each scroll event starts its own reset coroutine, and the earliest one clears the flag.
        // Notches at 0 and 0.05 seconds leave isScrolling false from 0.1 seconds, only 0.05
        // seconds after the second notch.
        StartCoroutine(ResetScrollFlag());
    }

    private System.Collections.IEnumerator ResetScrollFlag()
    {
        yield return new WaitForSeconds(0.1f);

        isScrolling = false;
    }
}
