/*
 * A pointer press on this element activates and selects the DeactivatePeekANDHidePanels found two
 * levels up. If the Module window is visible, the press switches into painting. It opens the
 * whiteboard panel if it is hidden, sets the window to Painting, sets the drag-hand cursor,
 * selects again and enables the drawing areas.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ActivateThePeekComponentOnClick : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        // Needs a DeactivatePeekANDHidePanels on the grandparent. Without one, these calls throw.
        transform.parent.parent.GetComponent<DeactivatePeekANDHidePanels>().Activate();
        transform.parent.parent.GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();


        var GameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();

        var whiteboardInteraction = GameMaster.GetComponent<WhiteboardInteraction>();
        var whiteBoardToolBarController = GameMaster.GetComponent<WhiteBoardToolBarController>();

        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module)
        {
            // The toggle runs only when the panel is hidden, so an already open panel is not
            // closed.
            if (!SceneDetails.isWhiteboardPanelVisible)
            {
                whiteBoardToolBarController.ToggleWhiteboardPanel();
            }

            // After this the window is no longer Module, so further presses skip this block.
            VisibleWindowModel_static.VisibleWindow = VisibleWindows.Painting;
            CursorControllerStatic.CursorToDragHand();
            transform.parent.parent.gameObject.GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();
            whiteboardInteraction.ActivateTheDrawingAreas();
        }
    }
}
