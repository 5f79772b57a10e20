/*
 * Resets the cursor to the system default on entering this panel. On leaving, it asks the
 * whiteboard to reapply its tool cursor unless the mouse option is selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeTheCursorWhenExitingTheWhiteboardPanel : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public WhiteboardInteraction whiteboardInteraction;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // A null texture makes Unity show the default hardware cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (whiteboardInteraction.whiteboardCursor != WhiteboardCursors.mouse)
            whiteboardInteraction.ChangeTheCursor();
    }
}
