/*
 * Shows the drag-hand cursor over this UI element. On pointer-down, it also stops whiteboard
 * drawing by setting the active drawing area to -1 and lifting the brush. Every action is skipped
 * when Awake found no object tagged GameMaster.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandCursorWithDrag : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    private GameMaster gameMaster;

    public void Awake()
    {
        GameObject gmaster = GameObject.FindGameObjectWithTag("GameMaster");
        if (gmaster)
        {
            gameMaster = gmaster.GetComponent<GameMaster>();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
        if (gameMaster != null)
        {
            CursorControllerStatic.CursorToDragHand();
            gameMaster.GetComponent<WhiteboardInteraction>().myDrawable.ActiveDrawingArea = -1;
            gameMaster.GetComponent<WhiteboardInteraction>().myDrawable.BrushUp();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (gameMaster != null)
        {
            CursorControllerStatic.CursorToDragHand();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (gameMaster != null)
        {
            CursorControllerStatic.CursorToDefault();
        }
    }
}
