/*
 * Marks an area around the notepad: hovering shows a finger cursor, leaving restores the default
 * cursor, and a press closes the last open panel through WhiteboardInteraction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NotePadExitTriggers : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler{

    public WhiteboardInteraction whiteboardInteraction;
    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDefault();
    }

    public void OnPointerDown(PointerEventData eventData)
    { 
        whiteboardInteraction.CloseLastOpenPanel(true);
    }
}
