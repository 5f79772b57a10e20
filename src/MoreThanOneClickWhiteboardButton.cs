/*
 * A whiteboard panel button that can be pressed any number of times. When DeselectPreviousButton
 * is set, a press clears the brush, restores the default cursor and asks the parent's
 * WhiteBoardPanelManager to deselect the last used button, passing dontDeselectMouse. Hovering
 * scales the button to 110%.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoreThanOneClickWhiteboardButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool DeselectPreviousButton = true;
    public WhiteboardInteraction whiteboardInteraction;
    public bool dontDeselectMouse;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (DeselectPreviousButton)
        {
            whiteboardInteraction.myDrawable.SetBrushToNothing();
            // A null texture puts back the system's default cursor.
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            transform.parent.GetComponent<WhiteBoardPanelManager>().DeselectLastUsedButton(dontDeselectMouse);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1.1f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }
}
