/*
 * Handles a movable text box on the whiteboard, and its behavior depends on
 * VisibleWindowModel_static.VisibleWindow. In the Module window, a press switches to the Painting
 * window, shows the finger cursor and marks the item selected. It also activates the drawing
 * areas, toggles the whiteboard panel when SceneDetails reports it hidden, and opens secondary
 * panel 2. In the Painting window, the box can be dragged by pointer deltas, and a press selects
 * it as the current text panel and reactivates its input field. Hover in that window changes the
 * cursor or fades the box. Other windows ignore drag, hover and release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class DraggableDrawingText : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IPointerUpHandler
{    
    public GameMaster gameMaster;
    public WhiteboardInteraction whiteboardInteraction;
    public LastStateHand myLastState = LastStateHand.outside;

    bool clearEffectInAction;
    WhiteBoardToolBarController whiteBoardToolBarController;

    public void Awake()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
        whiteBoardToolBarController = gameMaster.GetComponent<WhiteBoardToolBarController>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Painting) return;
        // Adding the screen-space delta moves the box by exactly the distance the pointer moved
        // since the last event.
        transform.position += (Vector3)eventData.delta;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module) 
        {
            whiteboardInteraction.DeselectTheMouseButton();
            VisibleWindowModel_static.VisibleWindow = VisibleWindows.Painting;
            CursorControllerStatic.CursorToFinger();
            GetComponent<DeactivateTextPanelContols>().SelectedItem();
            whiteboardInteraction.ActivateTheDrawingAreas();
            // ToggleWhiteboardPanel runs only while isWhiteboardPanelVisible is false, so a press
            // never toggles the panel from its visible state.
            if (!SceneDetails.isWhiteboardPanelVisible)
            {
                whiteBoardToolBarController.ToggleWhiteboardPanel();
            }
            whiteboardInteraction.SecondaryPanels[2].OpenMyPanel();
            whiteboardInteraction.OpenPanel(2, true);
        }
        else if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Painting)
        {
            myLastState = LastStateHand.inside;
            CursorControllerStatic.CursorToDragHand();
            whiteboardInteraction.NewSelectedTextPanel(this.gameObject);
            // The child at index 1 must exist and hold a TextInputControls component, or this line
            // throws.
            transform.GetChild(1).GetComponent<TextInputControls>().ReactivateInputField();
            whiteboardInteraction.OpenPanel(2, true);
            whiteboardInteraction.DeselectTheLastButtonSelection();
        }
    }

    public void ChangeToGrab()
    {       
        CursorControllerStatic.CursorToDragHand();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Painting)
            return;

        // If a pen, marker or eraser is active and any of the three mouse buttons is held on
        // entry, the box fades to alpha 0.15 over 0.2 seconds and clearEffectInAction is set.
        // Without a held button, only the cursor changes.
        if (whiteboardInteraction.whiteboardCursor == (WhiteboardCursors.pen) || whiteboardInteraction.whiteboardCursor == (WhiteboardCursors.marker) || whiteboardInteraction.whiteboardCursor == WhiteboardCursors.eraser)
        {
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
            {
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

        // Leaving with any tool other than the mouse hands the cursor back to ChangeTheCursor. A
        // fade started on entry is undone at once by tweening alpha to 1 over zero seconds.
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
