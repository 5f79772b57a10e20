/*
 * Acts as a drag handle for a shown image: dragging moves the parent transform by each pointer
 * delta, so the frame and its siblings move together. Entering, pressing and releasing show the
 * drag-hand cursor, and leaving restores the default cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableFrameForShowImage : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public LastStateHand myLastState = LastStateHand.outside;
    Transform imageTransform;

    public void Awake()
    {
        // The parent is cached once in Awake, so reparenting this frame later does not change
        // which transform moves.
        imageTransform = transform.parent;
    }

    public void OnDrag(PointerEventData eventData)
    {        
        imageTransform.position += (Vector3)eventData.delta;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        myLastState = LastStateHand.inside;
        CursorControllerStatic.CursorToDragHand();
    }

    public void ChangeToGrab()
    {
        CursorControllerStatic.CursorToDragHand();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDragHand();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        myLastState = LastStateHand.inside;
        CursorControllerStatic.CursorToDefault();        
    }

    public void OnPointerUp(PointerEventData eventData)
    {        
        CursorControllerStatic.CursorToDragHand();
    }
}
