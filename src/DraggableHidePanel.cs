/*
 * Handles a movable hide panel on the whiteboard. A press in the Module window deselects the mouse
 * button and everything else, switches to the Painting window, and marks this panel selected
 * through DeactivatePeekANDHidePanels. It then activates the drawing areas, records the panel as
 * SelectedHidePanel, and toggles the whiteboard panel when SceneDetails reports it hidden. A press
 * in the Painting window reselects the panel, clears the last button selection and closes the last
 * open panel, then reactivates the drawing areas. Dragging, fading under a held drawing tool and
 * cursor changes run only in the Painting window, apart from the finger cursor on entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DraggableHidePanel : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IPointerUpHandler
{
    public GameMaster gameMaster;
    public WhiteboardInteraction whiteboardInteraction;
    public LastStateHand myLastState = LastStateHand.outside;
    WhiteBoardToolBarController whiteBoardToolBarController;
    bool clearEffectInAction;

    public void Awake()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
        whiteBoardToolBarController = gameMaster.GetComponent<WhiteBoardToolBarController>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Painting) return;
        // A Module-window press switches the window to Painting, so a drag that follows that same
        // press already moves the panel.
        transform.position += (Vector3)eventData.delta;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module) 
        {
            whiteboardInteraction.DeselectTheMouseButton();
            whiteboardInteraction.DeselectAll();
            VisibleWindowModel_static.VisibleWindow = VisibleWindows.Painting;
          
            myLastState = LastStateHand.inside;
            CursorControllerStatic.CursorToDragHand();
            GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();
            whiteboardInteraction.ActivateTheDrawingAreas();
            // SelectedHidePanel is set only in this branch, and the Painting branch leaves it as
            // it was.
            whiteboardInteraction.SelectedHidePanel = this.gameObject;
            if (!SceneDetails.isWhiteboardPanelVisible)
            {
                // Called only while isWhiteboardPanelVisible is false, so the toggle never starts
                // from the visible state.
                whiteBoardToolBarController.ToggleWhiteboardPanel();
            }
        }
        else if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Painting)
        {
            myLastState = LastStateHand.inside;
            CursorControllerStatic.CursorToDragHand();
            GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();
            whiteboardInteraction.DeselectTheLastButtonSelection();
            whiteboardInteraction.CloseLastOpenPanel(false);
            whiteboardInteraction.ActivateTheDrawingAreas();
        }
    }

    public void ChangeToGrab()
    {        
        CursorControllerStatic.CursorToDragHand();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Outside the Painting window, entry still sets the finger cursor, unlike exit and
        // release, which do nothing there.
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Painting)
        {
            CursorControllerStatic.CursorToFinger();
            return;
        }            
        
        if (whiteboardInteraction.whiteboardCursor == WhiteboardCursors.pen || whiteboardInteraction.whiteboardCursor == WhiteboardCursors.marker || whiteboardInteraction.whiteboardCursor == WhiteboardCursors.eraser)
        {
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
            {
                // Fades to alpha 0.15 over 0.2 seconds with ease-in-cubic. clearEffectInAction
                // records the fade so that OnPointerExit restores full alpha.
                LeanTween.alpha(GetComponent<RectTransform>(), 0.15f, 0.2f).setEaseInCubic();
                clearEffectInAction = true;
            }
            else
            {
                CursorControllerStatic.CursorToDragHand();
            }
        }
        else
        {
            CursorControllerStatic.CursorToDragHand();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Painting)
            return;

        myLastState = LastStateHand.inside;

        // Any tool other than the mouse returns the cursor to ChangeTheCursor, and the mouse tool
        // gets the default cursor.
        if (whiteboardInteraction.whiteboardCursor != WhiteboardCursors.mouse)
        {
            whiteboardInteraction.ChangeTheCursor();
            if (clearEffectInAction)
            {
                clearEffectInAction = false;
                LeanTween.alpha(GetComponent<RectTransform>(), 1f, 0f);         
            }
        }
        else
        {
            CursorControllerStatic.CursorToDefault();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Painting)
            return;
        
        CursorControllerStatic.CursorToDragHand();
    }
}
