/*
 * A ScrollRect with empty drag overrides, so pointer drags never move its content; other
 * scrolling, such as the scroll wheel, is kept.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PreventDraggingScrollRect : ScrollRect
{
    public override void OnBeginDrag(PointerEventData eventData)
    {
        
    }

    public override void OnDrag(PointerEventData eventData)
    {
        
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        
    }
}
