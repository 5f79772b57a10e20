/*
 * Lets the pointer drag this UI object. Each drag event adds the pointer's screen delta to the
 * object's position; when transformParent is true, the parent's second child is moved to the same
 * spot. The cursor shows the drag hand on enter, press and release, and returns to the default on
 * exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDraggable : MonoBehaviour, IDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerDownHandler
{

    public LastStateHand myLastState = LastStateHand.outside;
    public bool transformParent = true;

    public void OnDrag(PointerEventData eventData)
    {
        // The delta is the pointer's movement in pixels since the last drag event; the cast adds a
        // z of 0.
        transform.position += (Vector3)eventData.delta;
        if (transformParent)
        {
            // The parent must have at least two children, or GetChild(1) throws.
            gameObject.transform.parent.transform.GetChild(1).transform.position = transform.position;

        }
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
        // Releasing keeps the drag-hand cursor; only pointer exit restores the default.
        CursorControllerStatic.CursorToDragHand();

    }
}
