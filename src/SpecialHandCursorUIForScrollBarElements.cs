/*
 * Switches to the finger cursor while the pointer is over this element. On exit it restores the
 * default cursor, except in the Painting window, where WhiteboardInteraction chooses the cursor
 * instead; that object is found the first time it is needed and then cached.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpecialHandCursorUIForScrollBarElements : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    WhiteboardInteraction whiteboardInteraction;
    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(VisibleWindowModel_static.VisibleWindow!= VisibleWindows.Painting)
        {
            CursorControllerStatic.CursorToDefault();
        }
        else
        {
            if (whiteboardInteraction == null)
                whiteboardInteraction = FindFirstObjectByType<WhiteboardInteraction>();
            whiteboardInteraction.ChangeTheCursor();
        }
    }
}
