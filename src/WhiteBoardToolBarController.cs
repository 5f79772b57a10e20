/*
 * Shows or hides the whiteboard tool panel and keeps the shared SceneDetails visibility flags in
 * step with the panel's canvas group, the toggle button's label, the panel and interaction-group
 * positions, and, on task scenes, the bottom offsets of the game canvas and its scroll bar. Awake
 * caches the PopUpCanvasesController on the same GameObject and registers this instance on
 * SceneDetails, so it must run before any toggle or hide call. ForceToHideTheWhiteboardPanel
 * applies only part of the hidden layout. The socket methods just activate or deactivate the
 * toggle socket object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WhiteBoardToolBarController : MonoBehaviour
{
    public GameObject toggleWhiteboardSocket;
    public RectTransform ToggleWhiteBoardbutton;
    public RectTransform whiteBoardPanelRect;
    public RectTransform uiInteractionGroupRect;
    public CanvasGroup WhiteboardCanvasGroup;
    PopUpCanvasesController popUpCanvasesController;

    void Awake()
    {
        popUpCanvasesController = GetComponent<PopUpCanvasesController>();
        // Other scripts reach this controller through this static slot, and a later instance
        // overwrites it.
        SceneDetails.WhiteBoardToolBarController = this;
    }

    /// <summary>
    /// Marks the panel as chosen to be shown without moving it or changing the label and layout, so
    /// ToggleWhiteboardPanel, called when the first task page loads, is what applies those.
    /// </summary>
    public void ToggleWhiteBoardPanelFromSettings()
    {
        SceneDetails.isWhiteboardPanelSelectedToBeVisible = true;
        // Needs the socket's first child to carry a MyUIToggleWhiteBoardButton.
        toggleWhiteboardSocket.transform.GetChild(0).GetComponent<MyUIToggleWhiteBoardButton>().RotateButtonTo180();
    }

    //! ONButtonPress
    public void ToggleWhiteboardPanel()
    {
        // The flag is flipped first, so the branch below applies the layout for the new state: a
        // panel that was hidden becomes visible.
        SceneDetails.isWhiteboardPanelVisible = !SceneDetails.isWhiteboardPanelVisible;

        if (SceneDetails.isWhiteboardPanelVisible)
        {
            WhiteboardCanvasGroup.alpha = 1;
            WhiteboardCanvasGroup.blocksRaycasts = true;
            WhiteboardCanvasGroup.interactable = true;
            SceneDetails.isWhiteboardPanelSelectedToBeVisible = true;
            ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>().text = "Hide Tools";
            // Shown layout: the panel sits at its anchor, the interaction group is raised by about
            // 66.66 units, and the popup offset becomes 132.9, against -100, -11 and 56 when
            // hidden.
            whiteBoardPanelRect.anchoredPosition = Vector2.zero;
            uiInteractionGroupRect.anchoredPosition = Vector2.up * 66.65967f;
            popUpCanvasesController.resizableOffsetMinY = 132.9f;

            // The game canvas is adjusted only on task scenes that have one; pageManager must then
            // be set.
            if (SceneDetails.GameCanvas != null && SceneDetails.isSceneATask == true)
            {
                if (SceneDetails.pageManager.GameCanvasScrollBar)
                {
                    // Keeps the scroll bar's x offset and raises its bottom edge to 160, against
                    // 82 when hidden.
                    SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin= new Vector2(SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin.x, 160f);
                }

                // The game canvas's first child gets a bottom offset of 124.5 here and 88 when
                // hidden.
                SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 124.5f);
            }
        }
        else
        {
            WhiteboardCanvasGroup.alpha = 0;
            WhiteboardCanvasGroup.blocksRaycasts = false;
            WhiteboardCanvasGroup.interactable = false;
            SceneDetails.isWhiteboardPanelSelectedToBeVisible = false;
            ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>().text = "Show Tools";
            whiteBoardPanelRect.anchoredPosition = Vector2.down * 100f;
            uiInteractionGroupRect.anchoredPosition = Vector2.down * 11f;
            popUpCanvasesController.resizableOffsetMinY = 56f;

            if (SceneDetails.GameCanvas != null && SceneDetails.isSceneATask == true)
            {
                if (SceneDetails.pageManager.GameCanvasScrollBar)
                {
                    SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin.x, 82f);
                }
                SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 88f);
            }
        }

        // In the video window the alert canvas is re-measured after the offsets above have
        // changed.
        if(VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            popUpCanvasesController.transform.parent.GetComponent<AlertCanvasRectChange>().UpdateCanvasDimentions();
        }
    }

    internal void ForceToHideTheWhiteboardPanel()
    {
        // Unlike the hide branch, this leaves the canvas group, the selected-to-be-visible flag
        // and the game canvas offsets as they were.
        SceneDetails.isWhiteboardPanelVisible = false;
        ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>().text = "Show Tools";
        whiteBoardPanelRect.anchoredPosition = Vector2.down * 100f;
        uiInteractionGroupRect.anchoredPosition = Vector2.down * 11f;
        popUpCanvasesController.resizableOffsetMinY = 56f;
    }

    internal void DissableTheToggleWhiteboardSocket()
    {
        toggleWhiteboardSocket.SetActive(false);
    }

    internal void EnableTheToggleWhiteboardSocket()
    {
        toggleWhiteboardSocket.SetActive(true);
    }


}
