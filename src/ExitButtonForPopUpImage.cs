/*
 * Pointer-down hides the pop-up's previous image and then deactivates the pop-up canvas; dragging
 * over the button only switches the cursor to the finger.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExitButtonForPopUpImage : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public CanvasPopUp canvasPopUp;

    public void OnDrag(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        canvasPopUp.HidePreviousImage();
        canvasPopUp.gameObject.SetActive(false);
    }
}
