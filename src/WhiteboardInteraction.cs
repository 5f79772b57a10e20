/*
 * Drives the whiteboard toolbar of a page scene. It picks drawing tools and their option panels,
 * steps a zoom box through fixed scale levels, toggles the magnifier and notepad modes, and keeps
 * the undo and redo buttons in step with the right history. It also prints by taking a screenshot.
 * Each page's drawings are saved and restored as a PageDrawing held in myXMLManager.bookData,
 * keyed by the scene build index, with page images kept as PNG files under persistentDataPath.
 * LastPanelOpened, whiteboardCursor, zoomStepCounter and isZoomCoroutineRunning are shared by most
 * methods and must stay consistent. SceneDetails.loadingPageComplete links StorePageToXML to
 * WaitForSceneToBeReady, and Load must copy the saved files into TempSave before
 * ExecuteTasksForNewScene reads them.
 */
using Extensions;
using FreeDraw;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WhiteboardInteraction : MonoBehaviour, IPointerClickHandler
{
    #region  glabal Variables
    /// <summary>
    /// Used by SaveTemp only, to get the current page's scene build index for the temp image file
    /// name.
    /// </summary>
    public GameMaster gameMaster;
    /// <summary>
    /// Fetched in Awake from this same GameObject; it supplies the two painting-panel blockers that
    /// the magnifier turns on and ResetZoomBox turns off.
    /// </summary>
    ButtonsSetUpController buttonsSetUpController;
    /// <summary>
    /// The object that zooming scales and moves. FindZoomPanel sets it to the descendant named
    /// "ZoomBox", and MagnifierIconPressed replaces it with the first grandchild of the game
    /// canvas.
    /// </summary>
    public GameObject ZoomBox;
    public WhiteboardControls whiteBoardControls;
    public Drawable2 myDrawable;
    /// <summary>
    /// Scale for each zoom level; zoomStepCounter indexes it, so index 0 is the unzoomed scale 1
    /// and the last index (6) is scale 5. For example, ZoomIN from counter 2 animates 1.5 to 2.
    /// </summary>
    public float[] zoomSteps = new float[7] { 1, 1.2f, 1.5f, 2, 3, 4.5f, 5 };
    /// <summary>
    /// Current index into zoomSteps, kept between 0 and zoomSteps.Length - 1 by ZoomIN and ZoomOut.
    /// Several methods treat 0 as "not zoomed", for example when deciding whether to show the page
    /// scroll bar again.
    /// </summary>
    public int zoomStepCounter = 0;
    /// <summary>
    /// True while ScaleImage is animating; ZoomIN and ZoomOut do nothing while it is set, so steps
    /// cannot pile up mid-animation.
    /// </summary>
    public bool isZoomCoroutineRunning = false;
    /// <summary>
    /// Seconds for one ScaleImage step and for the LeanTween move back to the origin;
    /// MoveImageBackToZero stretches it by zoomStepCounter.
    /// </summary>
    public float duration = 0.2f;
    /// <summary>
    /// When false, ZoomIN and ZoomOut set the new scale at once instead of starting ScaleImage.
    /// </summary>
    public bool isSmoothZoom = true;
    public float clickTime = 0;
    public float ClickPeriode = 0.2f;
    public Vector3 zoomAreaStartingPoint;
    public Vector3 zoomAreaEndPoint = new Vector3(0, 0, 0);
    public Vector2 canvasZoomAreaStartingPoint = new Vector3(0, 0, 0);
    public Vector2 canvasZoomAreaEndPoint = new Vector3(0, 0, 0);
    /// <summary>
    /// oldInput and newInput hold mouse positions for ImageDragsCanvas; their difference is how far
    /// the zoom box moves.
    /// </summary>
    Vector3 oldInput = Vector3.zero;
    Vector3 newInput = Vector3.zero;
    Vector3 lastImagePanelPosition = Vector3.zero;
    public ChangeTheCursorWhenExitingTheWhiteboardPanel changeTheCursorWhenExitingTheWhiteboardPanel;
    public Vector2 hotSpot = Vector2.zero;
    /// <summary>
    /// The one secondary panel currently open, or null. Every open and close path (OpenPanel,
    /// DrawButtonPressed, CloseLastOpenPanel) goes through it, so opening one panel closes the
    /// previous one.
    /// </summary>
    public TogglePanel LastPanelOpened;
    public List<HighlightSquare> HighlightSquare = new List<HighlightSquare>();
    /// <summary>
    /// Option panels looked up by index: DrawButtonPressed uses the tool value minus one, the
    /// magnifier opens index 4 and the web address editor is index 6.
    /// </summary>
    public List<TogglePanel> SecondaryPanels;
    /// <summary>
    /// The web link currently being edited; the web link methods below read it without a null
    /// check, so one must be selected before they run.
    /// </summary>
    public WWWDrawButton SelectedWebButton;
    public GameObject SelectedTextPanel;
    public GameObject SelectedHidePanel;
    public GameObject SelectedPeekPanel;
    public bool isZoomAreaOriginSelected = false;
    IEnumerator ResizeZoomAreaCoroutine;
    /// <summary>
    /// Handle to the last ScaleImage started, kept so ZoomPanelAction and ResetZoomBox can stop it.
    /// </summary>
    IEnumerator ScaleImage_Coroutine;
    /// <summary>
    /// Half-transparent white that marks a button as disabled; it is always set together with
    /// raycastTarget = false so the button looks and acts disabled.
    /// </summary>
    Color dimmedWhite = new Color(1, 1, 1, 0.5f);
    public Texture2D cursorZoomIn;
    public Texture2D cursorZoomDrag;
    public GameObject UIPanelBlocker;
    public Texture2D[] cursorTexture = new Texture2D[10];
    public Vector2[] cursorOffset = new Vector2[10];
    /// <summary>
    /// Current tool. Its integer value indexes whiteBoardButtons and picks the cursor in
    /// ChangeTheCursor, and DrawButtonPressed sets it straight from the tool number.
    /// </summary>
    public WhiteboardCursors whiteboardCursor;
    /// <summary>
    /// Toolbar buttons indexed by (int)WhiteboardCursors; empty slots are allowed and
    /// DeselectTheLastButtonSelection skips them.
    /// </summary>
    public WhiteBoardButton[] whiteBoardButtons = new WhiteBoardButton[10];

    public GameObject zoomBoxPrefab;
    /// <summary>
    /// Last area created by CreateZoomBoxArea, placed under ZoomBox.
    /// </summary>
    public GameObject currentZoomboxArea;

    public Image zoomInButton;
    public Image zoomOutButton;
    public ButtonSelected NotePadButton;
    public Canvas NotePadCanvas;
    public NotePadManager notePadManager;

    /// <summary>
    /// Holds bookData, whose listOfPageBuildID and listOfPageDrawing are parallel lists: the build
    /// index at position i owns the drawing at position i. Store and display code both depend on
    /// that pairing.
    /// </summary>
    [HideInInspector] public XMLManager myXMLManager = new XMLManager();
    [HideInInspector] public DrawTextController drawTextController;
    [HideInInspector] public NotesIndicator notesIndicator;
    /// <summary>
    /// Set once DisplayCurrentPageDrawings has run, whether or not the page had saved drawings.
    /// </summary>
    [HideInInspector] public bool DrawingFileLoaded = false;
    [Header("For debug only")] public string loadedFileName;
    public SaveLoadDrawingManager saveLoadDrawingManager;
    public Image MagnifierImage;
    /// <summary>
    /// Set by MagnifierIconPressed and cleared by ResetZoomBox, so MouseIconPressed knows whether
    /// closing the open panel must also undo the magnifier's zoom state.
    /// </summary>
    bool magnifierLastPressed;
    #endregion

    /// <summary>
    /// Empties the TempSave folder at start-up by deleting and recreating it. ApplyTextureFromPath
    /// reads page images from this folder, so images left from an earlier run cannot appear on a
    /// page until Load copies a saved set in.
    /// </summary>
    public void Awake()
    {
        buttonsSetUpController = GetComponent<ButtonsSetUpController>();
        drawTextController = FindFirstObjectByType<DrawTextController>(FindObjectsInactive.Include);
        notesIndicator = FindFirstObjectByType<NotesIndicator>(FindObjectsInactive.Include);

        if (Directory.Exists(Application.persistentDataPath + "/TempSave/"))
        {
            Directory.Delete(Application.persistentDataPath + "/TempSave/", true);
        }

        Directory.CreateDirectory(Application.persistentDataPath + "/TempSave/");
    }


    /// <summary>
    /// Switches to plain mouse mode: closes the open panel, turns off drawing and text-box helpers,
    /// closes the notepad if it is shown, then stores the page and waits before removing the UI
    /// blocker.
    /// </summary>
    public void MouseIconPressed()
    {
        if (LastPanelOpened != null)
        {
            LastPanelOpened.CloseMyPanel();

            // Only the magnifier needs the extra reset, because it disabled scrolling and changed
            // the zoom box; ResetZoomBoxButtonPressed restores those.
            if (magnifierLastPressed)
            {
                ResetZoomBoxButtonPressed();
            }
        }

        // Cleared before StorePageToXML starts, because that coroutine sets it true only at its
        // end and WaitForSceneToBeReady polls it. Without this, a true value left from the
        // previous store would drop the blocker at once.
        SceneDetails.loadingPageComplete = false;

        VisibleWindowModel_static.VisibleWindow = VisibleWindows.Module;

        MagnifierImage.raycastTarget = true;

        // The drawing surface stops receiving pointer events, so clicks in mouse mode cannot draw.
        myDrawable.scrollableRawImage.raycastTarget = false;

        DeactivateAllTextBoxAssistants();

        myDrawable.SelectedDrawTool = DrawTools.None;

        myDrawable.current_brush = null;

        whiteboardCursor = WhiteboardCursors.mouse;

        // The notepad's current page and its items are stored before NotepadExitButtonSelected
        // hides the notepad canvas.
        if (NotePadCanvas.enabled)
        {
            notePadManager.StoreExistingPage();
            notePadManager.MoveAllChildrenToContainer(notePadManager.pageIndex);

            NotepadExitButtonSelected();

        }

        // Both coroutines start in the same frame; StorePageToXML yields across several frames,
        // and the second one keeps the blocker up until it reports completion.
        StartCoroutine(StorePageToXML());
        StartCoroutine(WaitForSceneToBeReady());
    }

    /// <summary>
    /// Skips one frame, then checks the flag once per frame until StorePageToXML (or
    /// StorePageToXMLAndThenSave) sets it, and only then hides UIPanelBlocker.
    /// </summary>
    IEnumerator WaitForSceneToBeReady()
    {
        yield return null;

        while (SceneDetails.loadingPageComplete == false)
        {
            yield return null;
        }

        UIPanelBlocker.SetActive(false);
    }

    /// <summary>
    /// Looks only at direct children of the main drawing area; notepad items are untouched. A child
    /// with text panel controls gets that Deactivate; otherwise a hide or peek panel gets its own.
    /// </summary>
    public void DeactivateAllTextBoxAssistants()
    {
        Transform DrawableChildren = SceneDetails.pageManager.DrawAreaScrolable.transform;

        for (int i = 0; i < DrawableChildren.childCount; i++)
        {
            if (DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>().Deactivate();
            }
            else if (DrawableChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().Deactivate();
            }
        }
    }

    /// <summary>
    /// Reactivates only the text panels under the main drawing area; hide and peek panels stay
    /// deactivated.
    /// </summary>
    public void RestorePanelsToDrawMode()
    {
        Transform DrawableChildren = SceneDetails.pageManager.DrawAreaScrolable.transform;

        for (int i = 0; i < DrawableChildren.childCount; i++)
        {
            if (DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>().Activate();
            }
        }
    }

    /// <summary>
    /// Deselects every text, hide and peek item in three places: the main drawing area, the notepad
    /// image and the current notepad page's item container.
    /// </summary>
    public void DeselectAll()
    {
        Transform DrawableChildren = SceneDetails.pageManager.DrawAreaScrolable.transform;

        for (int i = 0; i < DrawableChildren.childCount; i++)
        {
            if (DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>().DeSelect();
            }

            if (DrawableChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        Transform NotepadChildren = notePadManager.notePadRawImage.transform;

        for (int i = 0; i < NotepadChildren.childCount; i++)
        {
            if (NotepadChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                NotepadChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>().DeSelect();
            }

            if (NotepadChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                NotepadChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        // pageIndex counts from 1 and the container list from 0, so page 1 uses container 0.
        Transform NotepadChildrenContainer = notePadManager.ListOfItemContainers[notePadManager.pageIndex - 1].transform;

        for (int i = 0; i < NotepadChildrenContainer.childCount; i++)
        {
            if (NotepadChildrenContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                NotepadChildrenContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>().DeSelect();
            }

            if (NotepadChildrenContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                NotepadChildrenContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }
    }

    /// <summary>
    /// Same sweep as DeselectAll, but the text panel given as gameObjectText keeps its selection;
    /// hide and peek panels are always deselected.
    /// </summary>
    public void DeselectAllButText(GameObject gameObjectText)
    {
        Transform DrawableChildren = SceneDetails.pageManager.DrawAreaScrolable.transform;

        for (int i = 0; i < DrawableChildren.childCount; i++)
        {
            if (DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>() && DrawableChildren.GetChild(i).gameObject != gameObjectText)
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>().DeSelect();
            }

            if (DrawableChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                DrawableChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        Transform NotepadChildren = notePadManager.notePadRawImage.transform;

        for (int i = 0; i < NotepadChildren.childCount; i++)
        {
            if (NotepadChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>() && NotepadChildren.GetChild(i).gameObject != gameObjectText)
            {
                NotepadChildren.GetChild(i).GetComponent<DeactivateTextPanelContols>().DeSelect();
            }

            if (NotepadChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                NotepadChildren.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        Transform NotepadChildrenContainer = notePadManager.ListOfItemContainers[notePadManager.pageIndex - 1].transform;

        for (int i = 0; i < NotepadChildrenContainer.childCount; i++)
        {
            if (NotepadChildrenContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>() && NotepadChildrenContainer.GetChild(i).gameObject != gameObjectText)
            {
                NotepadChildrenContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>().DeSelect();
            }

            if (NotepadChildrenContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                NotepadChildrenContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }
    }

    /// <summary>
    /// Enters magnifier mode: records it for MouseIconPressed, closes the open panel, puts up the
    /// painting blockers, stops drawing and opens panel 4, leaving it open if it already is.
    /// </summary>
    public void MagnifierIconPressed()
    {
        magnifierLastPressed = true;
        CloseLastOpenPanel();
        ActivateWhiteBoardBlockerAB();
        DeactivateTheDrawingAreas();
        OpenPanel(4, true);
        whiteboardCursor = WhiteboardCursors.magnifier;
        
        // The game canvas's first grandchild becomes a pointer target so it catches input while
        // zooming; ResetZoomBoxButtonPressed turns this off again.
        SceneDetails.GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<NonDrawingGraphic>().raycastTarget = true;

        //The scroll rect component is responsible for moving the page up and down
        //We're temporaryly deactivating its functionality so that the user could only zoom in and out of the content area
        ((RectTransform)SceneDetails.pageManager.ScrollAreaRect.GetChild(0)).GetComponent<ScrollRect>().enabled = false;

        // The scroll bar is hidden for the same reason the scroll rect is disabled, and
        // ResetZoomBoxButtonPressed shows it again.
        SceneDetails.pageManager.GameCanvasScrollBar.SetActive(false);
        // From here the zoom methods scale and move this grandchild instead of the box
        // FindZoomPanel found.
        ZoomBox = SceneDetails.GameCanvas.transform.GetChild(0).GetChild(0).gameObject;
        VisibleWindowModel_static.VisibleWindow = VisibleWindows.Painting;
    }

    /// <summary>
    /// Shows both parts of the painting panel blocker; DissableWhiteboardBlockersAB hides them.
    /// </summary>
    void ActivateWhiteBoardBlockerAB()
    {
        buttonsSetUpController.PaintingPanelBlockerPartA.SetActive(true);
        buttonsSetUpController.PaintingPanelBlockerPartB.SetActive(true);
    }

    public void DissableWhiteboardBlockersAB()
    {
        buttonsSetUpController.PaintingPanelBlockerPartA.SetActive(false);
        buttonsSetUpController.PaintingPanelBlockerPartB.SetActive(false);
    }

    /// <summary>
    /// Forces the notepad button to its unselected state and image first, so NotePadButtonPressed
    /// takes its closing branch.
    /// </summary>
    public void NotepadExitButtonSelected()
    {
        NotePadButton.isSelected = false;
        NotePadButton.SwitchImage();
        NotePadButtonPressed();
    }

    /// <summary>
    /// Toggles the notepad by reading NotePadButton.isSelected. Opening shows the canvas, switches
    /// undo and redo to the current notepad page's history and stops page scrolling; closing does
    /// the reverse. The active brush is cleared and the cursor goes back to the mouse either way.
    /// </summary>
    public void NotePadButtonPressed()
    {
        myDrawable.SetBrushToNothing();

        if (NotePadButton.isSelected)
        {
            // notepadBlocks is indexed from 0 while pageIndex starts at 1.
            int Page = notePadManager.pageIndex - 1;
            DecideTheFateOfDoUndoButtons(Page);            
            NotePadCanvas.enabled = true;
            ((RectTransform)SceneDetails.pageManager.ScrollAreaRect.GetChild(0)).GetComponent<ScrollRect>().enabled = false;
            SceneDetails.pageManager.GameCanvasScrollBar.SetActive(false);
        }
        else
        {
            // Undo is offered while fewer steps are undone than taken, and redo while any are
            // undone. Example: stepsTaken_main 3 and undoCounter_main 3 gives undo dimmed and redo
            // enabled.
            if (myDrawable.undoCounter_main < myDrawable.stepsTaken_main)
            {
                myDrawable.undoButton.raycastTarget = true;
                myDrawable.undoButton.color = Color.white;
            }
            else
            {
                myDrawable.undoButton.raycastTarget = false;
                myDrawable.undoButton.color = dimmedWhite;
            }

            if (myDrawable.undoCounter_main > 0)
            {
                myDrawable.redoButton.raycastTarget = true;
                myDrawable.redoButton.color = Color.white;
            }
            else
            {
                myDrawable.redoButton.raycastTarget = false;
                myDrawable.redoButton.color = dimmedWhite;
            }
            NotePadCanvas.enabled = false;
            CloseLastOpenPanel();
            ((RectTransform)SceneDetails.pageManager.ScrollAreaRect.GetChild(0)).GetComponent<ScrollRect>().enabled = true;

            // A zoomed board keeps the scroll bar hidden; only at zoom step 0 does it return.
            if (zoomStepCounter == 0)
            {
                SceneDetails.pageManager.GameCanvasScrollBar.SetActive(true);
            }
        }

        // Runs while whiteboardCursor still names the old tool, because
        // DeselectTheLastButtonSelection picks the button by that value; setting the mouse cursor
        // first would deselect the wrong button.
        DeselectTheLastButtonSelection();
        whiteboardCursor = WhiteboardCursors.mouse;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        whiteboardCursor = WhiteboardCursors.mouse;
        DeactivateTheDrawingAreas();
        VisibleWindowModel_static.VisibleWindow = VisibleWindows.Painting;
    }

    /// <summary>
    /// Sets undo and redo from notepadBlocks[Page] using the same rule as the main board: undo
    /// while undoCounter &lt; stepsTaken, redo while undoCounter &gt; 0. Page is 0-based.
    /// </summary>
    public void DecideTheFateOfDoUndoButtons(int Page)
    {
        if (myDrawable.notepadBlocks[Page].undoCounter < myDrawable.notepadBlocks[Page].stepsTaken)
        {
            myDrawable.undoButton.raycastTarget = true;
            myDrawable.undoButton.color = Color.white;
        }
        else
        {
            myDrawable.undoButton.raycastTarget = false;
            myDrawable.undoButton.color = dimmedWhite;
        }

        if (myDrawable.notepadBlocks[Page].undoCounter > 0)
        {
            myDrawable.redoButton.raycastTarget = true;
            myDrawable.redoButton.color = Color.white;
        }
        else
        {
            myDrawable.redoButton.raycastTarget = false;
            myDrawable.redoButton.color = dimmedWhite;
        }
    }

    public void ZoomINButtonPressed()
    {
        ZoomIN();
    }

    public void ZoomOutButtonPressed()
    {
        ZoomOut();
    }

    /// <summary>
    /// Selects a drawing tool; drawType is a WhiteboardCursors value. The drawing surface takes
    /// pointer input only when the notepad is closed. Pen, marker and eraser also toggle their
    /// option panel, eraseAll clears whichever board is visible, and any selected text, web, hide
    /// or peek item is deselected at the end.
    /// </summary>
    public void DrawButtonPressed(int drawType)
    {
        VisibleWindowModel_static.VisibleWindow = VisibleWindows.Painting;

        if (NotePadCanvas.enabled)
        {
            DeactivateTheDrawingAreas();
        }
        else
        {
            ActivateTheDrawingAreas();
        }

        switch (drawType)
        {
            case ((int)WhiteboardCursors.pen):
                myDrawable.SetPenBrush();
                // The tool's options live in SecondaryPanels[drawType - 1]. Pressing the same tool
                // again closes its panel; another open panel is closed instantly before this one
                // opens, so only one is ever shown.
                if (LastPanelOpened)
                {
                    if (LastPanelOpened == SecondaryPanels[drawType - 1])
                    {
                        LastPanelOpened.CloseMyPanel();
                        LastPanelOpened = null;
                    }
                    else
                    {
                        LastPanelOpened.CloseMyPanel(true);
                        SecondaryPanels[drawType - 1].OpenMyPanel();
                        LastPanelOpened = SecondaryPanels[drawType - 1];
                    }
                }
                else
                {
                    SecondaryPanels[drawType - 1].OpenMyPanel();
                    LastPanelOpened = SecondaryPanels[drawType - 1];
                }
                break;
            case ((int)WhiteboardCursors.marker):
                myDrawable.SetMarker();
                if (LastPanelOpened)
                {
                    if (LastPanelOpened == SecondaryPanels[drawType - 1])
                    {
                        LastPanelOpened.CloseMyPanel();
                        LastPanelOpened = null;
                    }
                    else
                    {
                        LastPanelOpened.CloseMyPanel(true);
                        SecondaryPanels[drawType - 1].OpenMyPanel();
                        LastPanelOpened = SecondaryPanels[drawType - 1];
                    }
                }
                else
                {
                    SecondaryPanels[drawType - 1].OpenMyPanel();
                    LastPanelOpened = SecondaryPanels[drawType - 1];
                }
                break;
            case ((int)WhiteboardCursors.text):
                myDrawable.SetTextPanel();
                break;
            case ((int)WhiteboardCursors.eraser):
                myDrawable.SetErasor();
                if (LastPanelOpened)
                {
                    if (LastPanelOpened == SecondaryPanels[drawType - 1])
                    {
                        LastPanelOpened.CloseMyPanel();
                        LastPanelOpened = null;
                    }
                    else
                    {
                        LastPanelOpened.CloseMyPanel(true);
                        SecondaryPanels[drawType - 1].OpenMyPanel();
                        LastPanelOpened = SecondaryPanels[drawType - 1];
                    }
                }
                else
                {
                    SecondaryPanels[drawType - 1].OpenMyPanel();
                    LastPanelOpened = SecondaryPanels[drawType - 1];
                }
                break;
            case ((int)WhiteboardCursors.hide):
                myDrawable.SetHidePanel();
                break;
            case ((int)WhiteboardCursors.peek):
                // A peek panel that is already selected is destroyed before SetPeekPanel starts a
                // new one.
                if (SelectedPeekPanel != null)
                {
                    Destroy(SelectedPeekPanel);
                }
                myDrawable.SetPeekPanel();
                break;
            case ((int)WhiteboardCursors.wwwLink):
                myDrawable.SetWWWLink();
                break;
            case ((int)WhiteboardCursors.eraseAll):

                // Erase-all applies to whichever board is showing: the notepad when its canvas is
                // enabled, otherwise the main drawing.
                if (NotePadCanvas.enabled)
                {
                    myDrawable.EraseAllNotePad();
                }
                else
                {
                    myDrawable.EraseAllMain();
                }
                break;
        }

        // The tool number is a WhiteboardCursors value (the cases above), so it doubles as the
        // cursor.
        whiteboardCursor = (WhiteboardCursors)drawType;

        // Selections are dropped so the newly chosen tool does not keep acting on a previously
        // selected item.
        if (SelectedTextPanel)
        {
            SelectedTextPanel.GetComponent<DeactivateTextPanelContols>().DeSelect();
        }

        if (SelectedWebButton)
        {
            SelectedWebButton.DeActivate();
        }

        if (SelectedHidePanel)
        {
            SelectedHidePanel.GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
        }

        if (SelectedPeekPanel)
        {
            SelectedPeekPanel.GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
        }
    }

    /// <summary>
    /// Points the drawable at the current page's raw image, scroll area and scrollbar (the scroll
    /// bar object's third child), then starts CalculateDimentions. ExecuteTasksForNewScene waits on
    /// CalculatingDimentions before going on. The page's DrawSurface2 is also given a link back to
    /// the drawable.
    /// </summary>
    void ExecuteFirstRoundCalculations()
    {
        myDrawable.scrollableRawImage = SceneDetails.pageManager.DrawAreaScrolable.GetComponent<RawImage>();
        myDrawable.ScrollAreaRect = SceneDetails.pageManager.ScrollAreaRect;
        myDrawable.ScrollBar1 = SceneDetails.pageManager.GameCanvasScrollBar.transform.GetChild(2).GetComponent<Scrollbar>();
        StartCoroutine(myDrawable.CalculateDimentions());
        SceneDetails.pageManager.DrawAreaScrolable.GetComponent<DrawSurface2>().drawable2 = myDrawable;
    }

    /// <summary>
    /// Drawing works only while the page's raw image receives pointer events; this turns that off,
    /// and ActivateTheDrawingAreas turns it back on.
    /// </summary>
    public void DeactivateTheDrawingAreas()
    {
        SceneDetails.pageManager.DrawAreaScrolable.GetComponent<RawImage>().raycastTarget = false;        
    }

    public void ActivateTheDrawingAreas()
    {
        SceneDetails.pageManager.DrawAreaScrolable.GetComponent<RawImage>().raycastTarget = true;        
    }

    /// <summary>
    /// Does nothing when no panel is open; otherwise closes it, instantly if asked, and forgets it
    /// so the next OpenPanel starts fresh.
    /// </summary>
    public void CloseLastOpenPanel(bool instantly = false)
    {
        if (LastPanelOpened)
        {
            LastPanelOpened.CloseMyPanel(instantly);
            LastPanelOpened = null;
        }
    }

    public void PrinterButtonPressed()
    {
        StartCoroutine(PrintTheScreen());
    }

    /// <summary>
    /// Creates a zoom area from zoomBoxPrefab as a child of ZoomBox, placed at the mouse's screen
    /// position, and keeps it in currentZoomboxArea.
    /// </summary>
    public RectTransform CreateZoomBoxArea()
    {
        currentZoomboxArea = Instantiate(zoomBoxPrefab, ZoomBox.transform);
        currentZoomboxArea.transform.position = Input.mousePosition;
        return currentZoomboxArea.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Scales the box, then moves its edges in opposite directions. Example: requiredMovement (10,
    /// 20) gives offsetMin (-10, 20) and offsetMax (10, -20), so each side moves out by 10 and the
    /// bottom and top each move in by 20.
    /// </summary>
    public void ZoonInFromArea(float desiredScale, Vector2 requiredMovement)
    {
        // seek required scale to fix area
        ZoomBox.transform.localScale = Vector3.one * desiredScale;
        ZoomBox.GetComponent<RectTransform>().offsetMin = new Vector2(-requiredMovement.x, requiredMovement.y);
        ZoomBox.GetComponent<RectTransform>().offsetMax = new Vector2(requiredMovement.x, -requiredMovement.y);
    }

    /// <summary>
    /// Sets a uniform scale with no animation and no change to zoomStepCounter.
    /// </summary>
    void ScaleUp(float value)
    {
        ZoomBox.transform.localScale = Vector3.one * value;
    }

    /// <summary>
    /// Hides the zoom toolbar (or re-enables its button), then finds ZoomBox again in the loaded
    /// module scene.
    /// </summary>
    public void WhiteBoardToolBarTasks()
    {
        ResetZoomUI();
        FindZoomPanel();
    }

    /// <summary>
    /// Writes the temp PNG only when the drawable reports unsaved changes.
    /// </summary>
    void TempSaveDrawingCanvas()
    {
        if (myDrawable.weNeedToSaveTempCanvas == true)
        {
            SaveTemp();
        }
    }

    public void Start()
    {
        zoomStepCounter = 0;
    }

    /// <summary>
    /// Searches the root objects of the scene at SceneDetails.LoadedModulePath for the first one
    /// named "Game_canvas" and takes its "ZoomBox" descendant. If no root matches, ZoomBox keeps
    /// its old value.
    /// </summary>
    public void FindZoomPanel()
    {
        GameObject[] sceneRoots = SceneManager.GetSceneByPath(SceneDetails.LoadedModulePath).GetRootGameObjects();
        for (int c = 0; c < sceneRoots.Length; c++)
        {
            if (sceneRoots[c].name == "Game_canvas")
            {
                ZoomBox = MyGameUtilities.ReturnDecendantOfParent(sceneRoots[c], "ZoomBox");
                break;
            }
        }
    }

    /// <summary>
    /// oldInput keeps its value between calls and is taken again when the pointer goes down, so a
    /// new drag moves the box only by the mouse travel since its own start.
    /// </summary>
    public void ImageDragsCanvas()
    {
        // Dragging only pans while zoomed. Example: mouse at (100, 200) on the last call and (110,
        // 195) now moves the box by (10, -5).
        if (zoomStepCounter > 0)
        {
            newInput = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                oldInput = newInput;
            }
            if (oldInput != newInput)
            {
                Vector3 movementDelta = newInput - oldInput;
                ZoomBox.transform.position = ZoomBox.transform.position + movementDelta;
            }
            oldInput = newInput;
        }
    }
    /// <summary>
    /// A positive scroll-wheel value steps in; otherwise, if zoomed, it steps out. Both go through
    /// ZoomIN and ZoomOut, so their limits and the animation lock still apply.
    /// </summary>
    public void ScrollZoom()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward
        {
            if (zoomStepCounter >= 0)
            {
                ZoomIN();
            }
        }
        else if (zoomStepCounter > 0)
        {
            ZoomOut();
        }
    }

    /// <summary>
    /// Returns from any zoom level to the unzoomed one: the position glides back to the origin
    /// while the scale animates from the current step to zoomSteps[0]. Example: at step 4 the scale
    /// goes from 3 to 1.
    /// </summary>
    public void ZoomPanelAction()
    {
        if (zoomStepCounter != 0)
        {
            StartCoroutine(MoveImageBackToZero());
            if (zoomStepCounter > 0)
            {
                // A step zoom still running is stopped, with its closing toggle, so it cannot go on
                // scaling the box against this one.
                if (isZoomCoroutineRunning)
                {
                    StopCoroutine(ScaleImage_Coroutine);
                    whiteBoardControls.TogglePlusMinnusButtons();
                }
                // The counter is reset only after both coroutines start, and MoveImageBackToZero
                // reads zoomStepCounter for its timing.
                ScaleImage_Coroutine = ScaleImage(zoomSteps[zoomStepCounter], zoomSteps[0]);
                StartCoroutine(ScaleImage_Coroutine);
                zoomStepCounter = 0;
            }
        }
    }



    /// <summary>
    /// Advances one zoom step unless an animation is running or the last step is reached. Example:
    /// step 0 becomes 1, the zoom-out button is enabled, and the scale animates from 1 to 1.2.
    /// </summary>
    public void ZoomIN()
    {
        if (!isZoomCoroutineRunning)
        {
            if (zoomStepCounter < zoomSteps.Length - 1)
            {

                zoomStepCounter++;
                if (zoomStepCounter == 1)
                {
                    ActivateZoomOutButton();
                }

                if (isSmoothZoom == true)
                {
                    ScaleImage_Coroutine = ScaleImage(zoomSteps[zoomStepCounter - 1], zoomSteps[zoomStepCounter]);
                    StartCoroutine(ScaleImage_Coroutine);
                }
                else
                {
                    ZoomBox.transform.localScale = Vector3.one * zoomSteps[zoomStepCounter];

                }

                // 6 is the last index of the seven zoomSteps, so zoom-in is disabled at scale 5.
                if (zoomStepCounter == 6)
                {
                    DeactivateZoomInButton();
                }

            }
        }
    }

    void ActivateZoomOutButton()
    {
        zoomOutButton.color = Color.white;
        zoomOutButton.raycastTarget = true;
    }

    void DeactivateZoomInButton()
    {
        zoomInButton.color = dimmedWhite;
        zoomInButton.raycastTarget = false;
    }

    /// <summary>
    /// Goes back one zoom step unless an animation is running or already at step 0. Leaving the top
    /// step re-enables zoom-in, and reaching step 0 tweens the box back to the origin and disables
    /// zoom-out.
    /// </summary>
    public void ZoomOut()
    {
        if (!isZoomCoroutineRunning)
        {
            if (zoomStepCounter > 0)
            {
                zoomStepCounter--;
                if (zoomStepCounter == 5)
                {
                    ActivateZoomInButton();
                }

                if (isSmoothZoom == true)
                {
                    ScaleImage_Coroutine = ScaleImage(zoomSteps[zoomStepCounter + 1], zoomSteps[zoomStepCounter]);
                    StartCoroutine(ScaleImage_Coroutine);
                }
                else
                {
                    ZoomBox.transform.localScale = Vector3.one * zoomSteps[zoomStepCounter];
                }

                if (zoomStepCounter == 0)
                {
                    LeanTween.moveLocal(ZoomBox, Vector3.zero, duration);
                    DeactivateZoomOutButton();
                }
            }
        }
    }

    void DeactivateZoomOutButton()
    {
        zoomOutButton.color = dimmedWhite;
        zoomOutButton.raycastTarget = false;
    }

    void ActivateZoomInButton()
    {
        zoomInButton.color = Color.white;
        zoomInButton.raycastTarget = true;

    }

    //sets the total UI toolbar to a position where its not visable and sets all settings to inactive
    public void ResetZoomUI()
    {
        if (whiteBoardControls.isZoomPanelVisable)
        {
            zoomStepCounter = 0;
            isZoomCoroutineRunning = false;
            whiteBoardControls.ZoomPanel.transform.position = whiteBoardControls.ZoomPanel.transform.position - (Vector3.up * whiteBoardControls.ZoomPanel.GetComponent<RectTransform>().rect.height);
            whiteBoardControls.isZoomPanelVisable = false;
        }
        else
        {
            whiteBoardControls.EnableZoomButton(true);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }

    //resets the state of the zoom panel
    public void ResetZoomPanel()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        zoomStepCounter = 0;
        isZoomCoroutineRunning = false;
        DeactivateZoomOutButton();
        ActivateZoomInButton();
    }

    /// <summary>
    /// Leaves magnifier mode, undoing MagnifierIconPressed: the zoom box is reset, its pointer
    /// target is turned off, and scrolling and the scroll bar come back. The toolbar button is
    /// deselected before the cursor becomes the mouse.
    /// </summary>
    public void ResetZoomBoxButtonPressed()
    {
        ResetZoomBox();
        DeselectTheLastButtonSelection();
        whiteboardCursor = WhiteboardCursors.mouse;
        SceneDetails.GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<NonDrawingGraphic>().raycastTarget = false;
        ((RectTransform)SceneDetails.pageManager.ScrollAreaRect.GetChild(0)).GetComponent<ScrollRect>().enabled = true;
        SceneDetails.pageManager.GameCanvasScrollBar.SetActive(true);
        CloseLastOpenPanel(true);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        whiteboardCursor = WhiteboardCursors.mouse;
    }

    /// <summary>
    /// Returns the zoom box to scale 1 at the origin, clears the zoom state and blockers, resets
    /// the buttons, and clears magnifierLastPressed.
    /// </summary>
    public void ResetZoomBox()
    {
        // A step zoom still running is stopped, with its closing toggle, so it cannot scale the
        // box again after this reset.
        if (isZoomCoroutineRunning)
        {
            StopCoroutine(ScaleImage_Coroutine);
            whiteBoardControls.TogglePlusMinnusButtons();
        }

        // ZoomBox may not be found yet, so the transform reset is skipped then; the counters below
        // are reset anyway.
        if (ZoomBox != null)
        {
            ZoomBox.transform.localScale = Vector3.one;
            ZoomBox.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            ZoomBox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            // With both offsets zero, the box's edges sit on its anchors again, undoing
            // ZoonInFromArea.
            ZoomBox.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }

        zoomStepCounter = 0;
        isZoomCoroutineRunning = false;

        // Only a positive y position of the scroll content is reset to zero; negative values are
        // left alone.
        if (SceneDetails.pageManager.DrawAreaScrolable.transform.parent.GetComponent<RectTransform>().anchoredPosition.y > 0)
        {
            SceneDetails.pageManager.DrawAreaScrolable.transform.parent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        DissableWhiteboardBlockersAB();
        ActivateZoomInButton();
        DeactivateZoomOutButton();
        magnifierLastPressed = false;
    }

    /// <summary>
    /// Sends LastPrintScreen.png to the shell with the "print" verb, which needs UseShellExecute,
    /// so the system's registered handler for PNG files prints it.
    /// </summary>
    public void PrintFiles(string path = null)
    {
        path = Application.persistentDataPath + "/LastPrintScreen.png";
        Process myProcess = new Process()
        {
            StartInfo = new ProcessStartInfo()
            {
                CreateNoWindow = false,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true,

                FileName = path,
                Verb = "print"
            }
        };

        myProcess.Start();
    }

    public void CaptureScreen()
    {
        // Unity writes this screenshot file later rather than during this call, which is why
        // PrintTheScreen waits for the file to appear.
        ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/LastPrintScreen.png");
    }

    #region XMLFunctions
    /// <summary>
    /// Clears the brush and returns to the mouse cursor before saveLoadDrawingManager handles the
    /// load request.
    /// </summary>
    public void LoadButtonPressed()
    {
        myDrawable.SetBrushToNothing();
        whiteboardCursor = WhiteboardCursors.mouse;
        saveLoadDrawingManager.LoadRequest();
    }

    /// <summary>
    /// Reads the book's XML, replaces TempSave with a copy of "Saved Files/&lt;name&gt;/", then
    /// rebuilds the scene. The copy must finish before ExecuteTasksForNewScene, because the images
    /// are read from TempSave.
    /// </summary>
    public void Load(string LoadedFileName)
    {
        loadedFileName = LoadedFileName;
        myXMLManager.LoadBookDrawings(loadedFileName);
        if (Directory.Exists(Application.persistentDataPath + "/TempSave/"))
        {
            Directory.Delete(Application.persistentDataPath + "/TempSave/", true);
        }
        MyGameUtilities.Copy(Application.persistentDataPath + "/Saved Files/" + LoadedFileName + "/", Application.persistentDataPath + "/TempSave/");
        StartCoroutine(ExecuteTasksForNewScene());
    }

    /// <summary>
    /// Rebuilds the current page from bookData. The page's build index is looked up in
    /// listOfPageBuildID, and that position picks the PageDrawing. Example: IDs [3, 5] and build
    /// index 5 give slot 1. A page with no entry only sets the indicator to "no notes".
    /// </summary>
    public void DisplayCurrentPageDrawings()
    {
        int buildindex = (SceneDetails.pageManager.gameObject.scene.buildIndex);

        if (myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex) != -1)
        {
            // The main board is cleared first so the restored texture and items replace what is
            // there rather than adding to it.
            myDrawable.EraseAllMain();
            PageDrawing page = myXMLManager.bookData.listOfPageDrawing[myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex)];

            //========================== Deal with the texture
            if (page.scrollableDrawing.hasTexture)
            {
                // The file name is the build index plus "-Scrollable.png", for example
                // "5-Scrollable.png", the same name StorePageToXML saves under.
                ApplyTextureFromPath(0, buildindex.ToString() + "-Scrollable.png");
                myDrawable.scrollableRawImage.texture = myDrawable.scrollableTexture;
                //clone the texture for undo processes.
                myDrawable.undoStepsScrollable[0] = myDrawable.scrollableTexture.GetPixels32();

            }
            //======================== deal with the texture

            //=========================Deal with the Web links (if any)
            for (int i = 0; i < page.scrollableDrawing.listOfWebLinks.Count; i++)
            {
                var newWebLink = Instantiate(myDrawable.WWWLinkPrefab, myDrawable.scrollableRawImage.transform);
                newWebLink.GetComponent<RectTransform>().anchoredPosition = page.scrollableDrawing.listOfWebLinks[i].anchoredPosition;
                newWebLink.GetComponent<WWWDrawButton>().WebAddressString = page.scrollableDrawing.listOfWebLinks[i].webAddress;
            }
            //========================deal with the Web links
            //====================Deal with the hide panels
            for (int i = 0; i < page.scrollableDrawing.listOfHidePanels.Count; i++)
            {
                var newHidePanel = Instantiate(myDrawable.HidePanelPrefab, myDrawable.scrollableRawImage.transform);
                newHidePanel.GetComponent<RectTransform>().anchoredPosition = page.scrollableDrawing.listOfHidePanels[i].anchoredPosition;
                newHidePanel.GetComponent<RectTransform>().sizeDelta = page.scrollableDrawing.listOfHidePanels[i].sizeDelta;
                // Child 3 is placed at the panel's bottom-right corner, x = width and y = -height.
                // Example: sizeDelta (200, 100) gives (200, -100). It is then hidden.
                newHidePanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(page.scrollableDrawing.listOfHidePanels[i].sizeDelta.x, -page.scrollableDrawing.listOfHidePanels[i].sizeDelta.y);
                newHidePanel.transform.GetChild(3).gameObject.SetActive(false);
            }
            //==================Deal with the hide panels
            //=================Deal with peek panels
            if (page.scrollableDrawing.peekPanel != null)
            {
                var newPeekPanel = Instantiate(myDrawable.PeekPanelPrefab, myDrawable.scrollableRawImage.transform);
                newPeekPanel.GetComponent<RectTransform>().anchoredPosition = page.scrollableDrawing.peekPanel.anchoredPosition;
                newPeekPanel.GetComponent<RectTransform>().sizeDelta = page.scrollableDrawing.peekPanel.sizeDelta;
                newPeekPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(page.scrollableDrawing.peekPanel.sizeDelta.x, -page.scrollableDrawing.peekPanel.sizeDelta.y);
                newPeekPanel.GetComponent<DeactivatePeekANDHidePanels>().Deactivate();
                newPeekPanel.GetComponent<PeekCoverScreen>().CoverNonPeekArea();
                newPeekPanel.GetComponent<Image>().color = Color.clear;
            }
            //=================deal with peek panels
            //==============deal with Text panels (if any)
            for (int i = 0; i < page.scrollableDrawing.listOfTextPanels.Count; i++)
            {

                GameObject newTextPanel = Instantiate(myDrawable.TextPanelPrefab, myDrawable.scrollableRawImage.transform);
                newTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = page.scrollableDrawing.listOfTextPanels[i].text;
                newTextPanel.GetComponent<RectTransform>().anchoredPosition = page.scrollableDrawing.listOfTextPanels[i].anchoredPosition;
                newTextPanel.GetComponent<RectTransform>().sizeDelta = page.scrollableDrawing.listOfTextPanels[i].sizeDelta;
                newTextPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(page.scrollableDrawing.listOfTextPanels[i].sizeDelta.x, -page.scrollableDrawing.listOfTextPanels[i].sizeDelta.y);
                newTextPanel.transform.GetChild(3).gameObject.SetActive(false);
                newTextPanel.transform.GetChild(1).gameObject.SetActive(false);
                newTextPanel.transform.GetChild(2).gameObject.SetActive(false);
                newTextPanel.transform.GetChild(4).gameObject.SetActive(false);
                newTextPanel.GetComponent<Image>().color = page.scrollableDrawing.listOfTextPanels[i].BackGroundColor;
                newTextPanel.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<TMP_Text>().text = string.Empty;
                TMP_Text newPanelMyText = newTextPanel.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();


                newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().text = page.scrollableDrawing.listOfTextPanels[i].text;
                newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().color = page.scrollableDrawing.listOfTextPanels[i].FontColor;
                newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontSize = page.scrollableDrawing.listOfTextPanels[i].fontsize;
                newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontStyle = page.scrollableDrawing.listOfTextPanels[i].fontStyle;

                newPanelMyText.text = page.scrollableDrawing.listOfTextPanels[i].text;
                newPanelMyText.color = page.scrollableDrawing.listOfTextPanels[i].FontColor;
                newPanelMyText.fontSize = page.scrollableDrawing.listOfTextPanels[i].fontsize;
                newPanelMyText.fontStyle = page.scrollableDrawing.listOfTextPanels[i].fontStyle;
                newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().font = drawTextController.Fonts[page.scrollableDrawing.listOfTextPanels[i].fontUsed];
                newPanelMyText.font = drawTextController.Fonts[page.scrollableDrawing.listOfTextPanels[i].fontUsed];
            }
            //==============deal with Text panels

            //=====================================notepad block
            if (page.notePadDrawing.listOfNotePadPages.Count > 0)
            {
                notePadManager.DeleteTheFirstEntry();
            }

            for (int n = 0; n < page.notePadDrawing.listOfNotePadPages.Count; n++)
            {
                NotePadPage np = page.notePadDrawing.listOfNotePadPages[n];
                if (np.hasTexture)
                {
                    // The notepad image file is named with the build index, "-np-" and the page
                    // number, for example "5-np-0.png". Its pixels are then copied into a new
                    // RGBA32 texture so that each page owns its own texture.
                    ApplyTextureFromPath(2, buildindex.ToString() + "-np-" + n.ToString() + ".png");
                    //save a copy of the texture for undo and clear reasons
                    Texture2D NewNotePadPageTexture = new Texture2D(notePadManager.notePadRawImage.texture.width, notePadManager.notePadRawImage.texture.height, TextureFormat.RGBA32, false);
                    NewNotePadPageTexture.name = notePadManager.pageIndex.ToString();
                    NewNotePadPageTexture.SetPixels32(((Texture2D)notePadManager.notePadRawImage.texture).GetPixels32());
                    NewNotePadPageTexture.Apply();
                    notePadManager.notePadPages.Add(NewNotePadPageTexture);
                }
                else //create the empty first page of the notepad
                {
                    // A page saved without an image gets a new texture of the notepad's size, set
                    // from a buffer of fully transparent pixels.
                    Texture2D NewNotePadPageTexture = new Texture2D(notePadManager.notePadRawImage.texture.width, notePadManager.notePadRawImage.texture.height, TextureFormat.RGBA32, false);
                    NewNotePadPageTexture.name = notePadManager.pageIndex.ToString();
                    Color32[] fillPixels = new Color32[notePadManager.notePadRawImage.texture.width * notePadManager.notePadRawImage.texture.height];
                    fillPixels.Fill(new Color32[] { new Color(0, 0, 0, 0) });
                    NewNotePadPageTexture.SetPixels32(fillPixels);
                    NewNotePadPageTexture.Apply();
                    notePadManager.notePadPages.Add(NewNotePadPageTexture);
                }
                notePadManager.CreateNewItemsContainer(true);
                // Page n gets its own undo history, starting from the loaded image, as a new page does.
                myDrawable.notepadBlocks[n] = new Drawable2.NotepadBlocks();
                // Undo step 0 of the new history is the page's starting image.
                myDrawable.notepadBlocks[n].undoStepsNotePadColor[0] = notePadManager.notePadPages[n].GetPixels32();
                //=================================Deal with the Web links (if any)
                for (int i = 0; i < np.listOfWebLinks.Count; i++)
                {
                    var newWebLink = Instantiate(myDrawable.WWWLinkPrefab, notePadManager.ListOfItemContainers[n]);
                    newWebLink.GetComponent<RectTransform>().anchoredPosition = np.listOfWebLinks[i].anchoredPosition;
                    newWebLink.GetComponent<WWWDrawButton>().WebAddressString = np.listOfWebLinks[i].webAddress;
                }
                //================================deal with the Web links
                //=======================deal with the hide panels
                for (int i = 0; i < np.listOfHidePanels.Count; i++)
                {
                    var newHidePanel = Instantiate(myDrawable.HidePanelPrefab, notePadManager.ListOfItemContainers[n]);
                    newHidePanel.GetComponent<RectTransform>().anchoredPosition = np.listOfHidePanels[i].anchoredPosition;
                    newHidePanel.GetComponent<RectTransform>().sizeDelta = np.listOfHidePanels[i].sizeDelta;
                    newHidePanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(np.listOfHidePanels[i].sizeDelta.x, -np.listOfHidePanels[i].sizeDelta.y);
                    newHidePanel.transform.GetChild(3).gameObject.SetActive(false);
                }
                //=================deal with the hide panels
                //===================deal with peek panels
                if (np.peekPanel != null)
                {
                    GameObject newPeekPanel = Instantiate(myDrawable.PeekPanelPrefab, notePadManager.ListOfItemContainers[n]);
                    newPeekPanel.GetComponent<RectTransform>().anchoredPosition = np.peekPanel.anchoredPosition;
                    newPeekPanel.GetComponent<RectTransform>().sizeDelta = np.peekPanel.sizeDelta;
                    newPeekPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(np.peekPanel.sizeDelta.x, -np.peekPanel.sizeDelta.y);
                    newPeekPanel.GetComponent<DeactivatePeekANDHidePanels>().Deactivate();
                    newPeekPanel.GetComponent<Image>().color = Color.clear;
                    newPeekPanel.GetComponent<PeekCoverScreen>().CoverNonPeekArea();

                }

                //=================deal with the peek panels
                //===============deal with Text panels (if any)
                for (int i = 0; i < np.listOfTextPanels.Count; i++)
                {
                    var newTextPanel = Instantiate(myDrawable.TextPanelPrefab, notePadManager.ListOfItemContainers[n]);
                    newTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = np.listOfTextPanels[i].text;
                    newTextPanel.GetComponent<RectTransform>().anchoredPosition = np.listOfTextPanels[i].anchoredPosition;
                    newTextPanel.GetComponent<RectTransform>().sizeDelta = np.listOfTextPanels[i].sizeDelta;
                    newTextPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(np.listOfTextPanels[i].sizeDelta.x, -np.listOfTextPanels[i].sizeDelta.y);
                    newTextPanel.transform.GetChild(1).gameObject.SetActive(false);
                    newTextPanel.transform.GetChild(2).gameObject.SetActive(false);
                    newTextPanel.transform.GetChild(3).gameObject.SetActive(false);
                    newTextPanel.transform.GetChild(4).gameObject.SetActive(false);
                    newTextPanel.GetComponent<Image>().color = np.listOfTextPanels[i].BackGroundColor;
                    newTextPanel.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<TMP_Text>().text = string.Empty;

                    newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().text = np.listOfTextPanels[i].text;
                    newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().color = np.listOfTextPanels[i].FontColor;
                    newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontSize = np.listOfTextPanels[i].fontsize;
                    newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontStyle = np.listOfTextPanels[i].fontStyle;
                    newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().font = drawTextController.Fonts[np.listOfTextPanels[i].fontUsed];
                    TMP_Text newText = newTextPanel.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                    newText.text = np.listOfTextPanels[i].text;
                    newText.color = np.listOfTextPanels[i].FontColor;
                    newText.fontSize = np.listOfTextPanels[i].fontsize;
                    newText.fontStyle = np.listOfTextPanels[i].fontStyle;
                    newText.font = drawTextController.Fonts[np.listOfTextPanels[i].fontUsed];
                }


                //==============deal with Text panels
            }

            // After loading, page 1 is shown: pageIndex counts from 1 and LoadPageTexture from 0.
            // Only the first item container stays enabled.
            notePadManager.pageIndex = 1;
            notePadManager.UpdatePageCounterString();
            notePadManager.LoadPageTexture(0);
            notePadManager.DesideTheMovementButtons();
            notePadManager.DecideToOpenTheDeleteButton();
            notePadManager.DissableAllAllItemContainersExceptTheFirst();
            notesIndicator.NotesAvailable();
            //========================notepad block
        }
        else
        {

            notesIndicator.NoNotes();
        }

        DrawingFileLoaded = true;
    }
    public void SaveButtonPressed()
    {
        myDrawable.SetBrushToNothing();
        whiteboardCursor = WhiteboardCursors.mouse;
        saveLoadDrawingManager.SaveRequest();
    }

    /// <summary>
    /// Calls NotesAvailable only when the current build index has no entry in listOfPageBuildID.
    /// </summary>
    public void LightUpIndicatorIfTheCurrentPageIsSaved()
    {
        int buildindex = (SceneDetails.pageManager.gameObject.scene.buildIndex);

        if (myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex) == -1)
        {
            notesIndicator.NotesAvailable();
        }
    }
    #endregion


    public void AssignWebAddressToSelectedWebLink(TMP_Text inputText)
    {
        // The stored URL is the typed text after UnityWebRequest.EscapeURL; the display string
        // keeps the raw text. The selection is then cleared, and its sprite is reset to normal.
        SelectedWebButton.WebAddressURL = UnityWebRequest.EscapeURL(inputText.text);
        SelectedWebButton.WebAddressString = inputText.text;
        CloseLastOpenPanel();
        SelectedWebButton.GetComponent<Image>().sprite = SelectedWebButton.normal;
        SelectedWebButton = null;
    }

    public void GoButtonPressedForWebLink(TMP_Text inputText)
    {
        SelectedWebButton.WebAddressURL = inputText.text.Contains("://") ? inputText.text : "https://" + inputText.text;
        SelectedWebButton.WebAddressString = inputText.text;
        Application.OpenURL(SelectedWebButton.WebAddressURL);
    }

    /// <summary>
    /// Closes the editor panel, destroys the selected link's object and clears the selection.
    /// </summary>
    public void DeleteSelectedWebLink()
    {
        CloseLastOpenPanel();
        Destroy(SelectedWebButton.gameObject);
        SelectedWebButton = null;
    }

    public void UpdateTheWebAddressInWindow(string webAddress)
    {
        // SecondaryPanels[6] is the web address editor; its first child is the input field shown
        // to the user.
        SecondaryPanels[6].transform.GetChild(0).GetComponent<TMP_InputField>().text = webAddress;
    }

    /// <summary>
    /// The previously selected link's sprite goes back to normal before the new link replaces it.
    /// </summary>
    public void NewSelectedWebButton(WWWDrawButton newWebButton)
    {
        if (SelectedWebButton != null)
        {
            SelectedWebButton.GetComponent<Image>().sprite = SelectedWebButton.normal;
        }
        SelectedWebButton = newWebButton;
    }

    /// <summary>
    /// The previous text panel is deselected, then drawTextController is pointed at the new panel's
    /// display text (child 0) and input field (child 1), so later text edits apply to it.
    /// </summary>
    public void NewSelectedTextPanel(GameObject newTextPanel)
    {
        if (SelectedTextPanel != null)
        {
            SelectedTextPanel.GetComponent<DeactivateTextPanelContols>().DeSelect();
        }

        myDrawable.drawTextController.myText = newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>();
        myDrawable.drawTextController.myInput = newTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>();

        SelectedTextPanel = newTextPanel;
    }

    /// <summary>
    /// Opens SecondaryPanels[SecondaryPanelId]. If that panel is already open it is closed, unless
    /// IfAlreadyOpenLeaveItAlone is true. A different open panel is closed (animated, not
    /// instantly) before this one opens.
    /// </summary>
    public void OpenPanel(int SecondaryPanelId, bool IfAlreadyOpenLeaveItAlone)
    {
        if (LastPanelOpened)
        {
            if (LastPanelOpened == SecondaryPanels[SecondaryPanelId])
            {
                if (IfAlreadyOpenLeaveItAlone == false)
                {
                    LastPanelOpened.CloseMyPanel();
                    LastPanelOpened = null;
                }
            }
            else
            {
                LastPanelOpened.CloseMyPanel();
                SecondaryPanels[SecondaryPanelId].OpenMyPanel();
                LastPanelOpened = SecondaryPanels[SecondaryPanelId];
            }
        }
        else
        {
            SecondaryPanels[SecondaryPanelId].OpenMyPanel();
            LastPanelOpened = SecondaryPanels[SecondaryPanelId];
        }
    }

    public void ChangeTheCursor()
    {
        print(whiteboardCursor.ToString());
        // The enum's integer value is the cursor number passed to CursorControllerStatic.
        int wCursor = (int)whiteboardCursor;

        // The plain mouse uses the default cursor. Every other value picks a whiteboard cursor by
        // number.
        if (whiteboardCursor == WhiteboardCursors.mouse)
        {
            CursorControllerStatic.CursorToDefault();
        }
        else
        {
            CursorControllerStatic.SetToWhiteBoardCursor(wCursor);
        }
    }

    /// <summary>
    /// Deselects the toolbar button whose index matches the current tool; an empty slot is skipped.
    /// </summary>
    public void DeselectTheLastButtonSelection()
    {
        if (whiteBoardButtons[(int)whiteboardCursor] != null)
            whiteBoardButtons[(int)whiteboardCursor].ButtonDeselected();
    }

    public void DeselectTheMouseButton()
    {
        // Unlike DeselectTheLastButtonSelection, this has no null check, so the mouse slot must be
        // filled.
        whiteBoardButtons[(int)WhiteboardCursors.mouse].ButtonDeselected();
    }

    /// <summary>
    /// panelID 0 loads the file from TempSave into the main scrollable texture and 2 into the
    /// notepad texture; any other id does nothing. A missing file leaves the texture unchanged.
    /// LoadImage resizes the texture to the image, and Apply uploads it.
    /// </summary>
    public void ApplyTextureFromPath(int panelID, string secondPartOfName)
    {
        if (panelID == 0)
        {
            string imagePath = Path.Combine(Application.persistentDataPath + "/TempSave/", secondPartOfName);
            if (File.Exists(imagePath))
            {
                byte[] imageBytes = File.ReadAllBytes(imagePath);
                myDrawable.scrollableTexture.LoadImage(imageBytes);
                myDrawable.scrollableTexture.Apply();
            }
        }

        else if (panelID == 2)
        {
            string imagePath = Path.Combine(Application.persistentDataPath + "/TempSave/", secondPartOfName);
            if (File.Exists(imagePath))
            {
                byte[] imageBytes = File.ReadAllBytes(imagePath);
                myDrawable.notePadTexture.LoadImage(imageBytes);
                myDrawable.notePadTexture.Apply();
            }
        }
    }

    /// <summary>
    /// Encodes the drawable's texture as PNG into "TempDrawings/&lt;build index&gt;.png", creating
    /// the folder if needed. Path.Combine with one argument returns it unchanged.
    /// </summary>
    public void SaveTemp()
    {
        byte[] imageBytes = myDrawable.drawable_texture.EncodeToPNG();
        string tempFolder = Path.Combine(Application.persistentDataPath + "/TempDrawings");
        if (Directory.Exists(tempFolder) == false)
        {
            Directory.CreateDirectory(tempFolder);
        }
        File.WriteAllBytes(Application.persistentDataPath + "/TempDrawings/" + gameMaster.pageManager.gameObject.scene.buildIndex.ToString() + ".png", imageBytes);
    }

    /// <summary>
    /// Animates the zoom box scale with SmoothStep over duration seconds. The flag and the button
    /// toggle are set at the start and undone at the end, so code that stops this coroutine must
    /// undo both, as ZoomPanelAction and ResetZoomBox do.
    /// </summary>
    IEnumerator ScaleImage(float currentValue, float targetValue)
    {
        isZoomCoroutineRunning = true;
        whiteBoardControls.TogglePlusMinnusButtons();
        float startTime = Time.time;
        while (ZoomBox.transform.localScale.x != targetValue)
        {
            // SmoothStep clamps t to 0..1, so once duration has passed it returns exactly
            // targetValue and the loop ends. Example: going from 1 to 1.2 with duration 0.2, after
            // 0.1 s t is 0.5 and the scale is 1.1.
            float distCovered = (Time.time - startTime) / duration;
            float smoothstep = Mathf.SmoothStep(currentValue, targetValue, distCovered);
            ZoomBox.transform.localScale = Vector3.one * smoothstep;
            yield return null;
        }
        whiteBoardControls.TogglePlusMinnusButtons();
        isZoomCoroutineRunning = false;
    }

    IEnumerator RepositionImage()
    {
        yield return null;
    }

    /// <summary>
    /// Moves the zoom box's local position toward the origin each frame with a growing t until it
    /// is exactly zero, which Slerp gives once t reaches 1.
    /// </summary>
    IEnumerator MoveImageBackToZero()
    {
        float startTime = Time.time;
        while (ZoomBox.transform.localPosition != Vector3.zero)
        {
            // The time base is duration times zoomStepCounter, read again on every frame.
            float distCovered = (Time.time - startTime) / (duration * zoomStepCounter);
            ZoomBox.transform.localPosition = Vector3.Slerp(ZoomBox.transform.localPosition, Vector3.zero, distCovered);
            yield return null;
        }
    }

    /// <summary>
    /// Deletes the old screenshot and waits until it is gone, so the later wait can only be
    /// satisfied by the new capture. It then captures, waits for the new file to exist and sends it
    /// to print.
    /// </summary>
    public IEnumerator PrintTheScreen()
    {
        if (File.Exists(Application.persistentDataPath + "/LastPrintScreen.png"))
        {
            File.Delete(Application.persistentDataPath + "/LastPrintScreen.png");
        }
        yield return new WaitUntil(() => File.Exists(Application.persistentDataPath + "/LastPrintScreen.png") == false);

        CaptureScreen();
        yield return new WaitUntil(() => File.Exists(Application.persistentDataPath + "/LastPrintScreen.png") == true);
        PrintFiles();
    }

    /// <summary>
    /// Snapshots the current page into bookData. The main board's image flag and items are recorded
    /// first, then every notepad page. The entry is added or replaced by build index, and
    /// loadingPageComplete is set at the very end for WaitForSceneToBeReady.
    /// </summary>
    public IEnumerator StorePageToXML()
    {
        //=======================================first save the data for the scrollable
        int buildindex = (SceneDetails.pageManager.gameObject.scene.buildIndex);
        PageDrawing pageDrawing = new PageDrawing();
        ScrollableDrawing scrollableDrawing = new ScrollableDrawing();
        bool HasTexture = myDrawable.DoesImageHaveTexture(myDrawable.scrollableTexture);
        scrollableDrawing.hasTexture = HasTexture;
        // A page without drawing has its old image file deleted, so a stale image cannot be
        // restored by DisplayCurrentPageDrawings.
        if (HasTexture)
        {
            myXMLManager.SaveTEMPImage(myDrawable.scrollableTexture, buildindex.ToString() + "-Scrollable.png");
        }
        else
        {
            myXMLManager.AttemptToDeleteImage(buildindex.ToString() + "-Scrollable.png");
        }


        // Each child is classified as a web link, a text panel or, otherwise, a hide or peek panel
        // read through DeactivatePeekANDHidePanels. Only one peek panel is kept, so a later one
        // overwrites an earlier one.
        for (int i = 0; i < myDrawable.scrollableRawImage.transform.childCount; i++)
        {
            Transform currentchild = myDrawable.scrollableRawImage.transform.GetChild(i);
            if (currentchild.GetComponent<WWWDrawButton>())
            {
                WebLink newWebLink = new WebLink();
                newWebLink.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                newWebLink.webAddress = currentchild.GetComponent<WWWDrawButton>().WebAddressString;
                scrollableDrawing.listOfWebLinks.Add(newWebLink);
            }
            else if (currentchild.GetComponent<DraggableDrawingText>())
            {
                RectTransform textPanelRectTransform = currentchild.GetComponent<RectTransform>();
                TextPanel textPanel = new TextPanel();


                textPanel.anchoredPosition = textPanelRectTransform.anchoredPosition;
                textPanel.sizeDelta = textPanelRectTransform.sizeDelta;
                textPanel.BackGroundColor = textPanelRectTransform.GetComponent<Image>().color;
                // On the main board the text is read from the input field's nested text (1/0/2).
                TMP_Text tempText = textPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                textPanel.FontColor = tempText.color;
                textPanel.fontsize = (int)tempText.fontSize;
                textPanel.fontStyle = tempText.fontStyle;
                textPanel.text = tempText.text;
                UnityEngine.MonoBehaviour.print("the text is " + textPanel.text);
                // Only fonts 1 and 2 are detected; any other font leaves fontUsed at whatever a
                // new TextPanel holds.
                if (tempText.font == drawTextController.Fonts[1])
                {
                    textPanel.fontUsed = 1;
                }
                else
                {
                    if (tempText.font == drawTextController.Fonts[2])
                    {
                        textPanel.fontUsed = 2;
                    }
                }
                scrollableDrawing.listOfTextPanels.Add(textPanel);
            }
            else
            {
                //we need to find out if it is the hide or peek panel
                if (currentchild.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent == true)
                {
                    HidePanel newHidePanel = new HidePanel();
                    newHidePanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                    newHidePanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.listOfHidePanels.Add(newHidePanel);
                }
                else
                {
                    PeekPanel newPeekPanel = new PeekPanel();
                    newPeekPanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                    newPeekPanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.peekPanel = newPeekPanel;
                }
            }
        }

        // The yield spreads the work over frames, so bookData is only complete after the coroutine
        // finishes.
        pageDrawing.scrollableDrawing = scrollableDrawing;
        //=======================================first save the data for the scrollable
        yield return null;
        //=======================================save the notepad data in tempsave folder
        NotePadDrawing notePadDrawing = new NotePadDrawing();

        // The current notepad page is stored and its items moved into their container first, so
        // the loop below sees the latest edits.
        notePadManager.StoreExistingPage();
        notePadManager.MoveAllChildrenToContainer(notePadManager.pageIndex);

        // One NotePadPage is made per item container, and notePadPages[np] is read for the same
        // np, so the two lists must line up.
        for (int np = 0; np < notePadManager.ListOfItemContainers.Count; np++)
        {
            NotePadPage notepadPage = new NotePadPage();
            HasTexture = myDrawable.DoesImageHaveTexture(notePadManager.notePadPages[np]);
            notepadPage.hasTexture = HasTexture;
            if (HasTexture)
            {
                myXMLManager.SaveTEMPImage(notePadManager.notePadPages[np], buildindex.ToString() + "-np-" + np.ToString() + ".png");
            }


            for (int i = 0; i < notePadManager.ListOfItemContainers[np].childCount; i++)
            {
                Transform currentchild = notePadManager.ListOfItemContainers[np].GetChild(i);
                if (currentchild.GetComponent<WWWDrawButton>())
                {
                    WebLink newWebLink = new WebLink();
                    newWebLink.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                    newWebLink.webAddress = currentchild.GetComponent<WWWDrawButton>().WebAddressString;
                    notepadPage.listOfWebLinks.Add(newWebLink);
                }
                else if (currentchild.GetComponent<DraggableDrawingText>())
                {
                    RectTransform textPanelRectTransform = currentchild.GetComponent<RectTransform>();
                    TextPanel textPanel = new TextPanel();
                    textPanel.anchoredPosition = textPanelRectTransform.anchoredPosition;
                    textPanel.sizeDelta = textPanelRectTransform.sizeDelta;
                    textPanel.BackGroundColor = textPanelRectTransform.GetComponent<Image>().color;
                    // Notepad text is read from the panel's child 0 text.
                    TMP_Text tempText = textPanelRectTransform.GetChild(0).GetComponent<TMP_Text>();
                    textPanel.FontColor = tempText.color;
                    textPanel.fontsize = (int)tempText.fontSize;
                    textPanel.fontStyle = tempText.fontStyle;
                    textPanel.text = tempText.text;
                    if (tempText.font == drawTextController.Fonts[1])
                    {
                        textPanel.fontUsed = 1;
                    }
                    else
                    {
                        if (tempText.font == drawTextController.Fonts[2])
                        {
                            textPanel.fontUsed = 2;
                        }
                    }
                    notepadPage.listOfTextPanels.Add(textPanel);
                }
                else
                {
                    //we need to find out if it is the hide or peek panel
                    if (currentchild.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent == true)
                    {
                        HidePanel newHidePanel = new HidePanel();
                        newHidePanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                        newHidePanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                        notepadPage.listOfHidePanels.Add(newHidePanel);
                    }
                    else
                    {
                        PeekPanel newPeekPanel = new PeekPanel();
                        newPeekPanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                        newPeekPanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                        notepadPage.peekPanel = newPeekPanel;
                    }
                }
            }
            notePadDrawing.listOfNotePadPages.Add(notepadPage);
            yield return null;
        }

        pageDrawing.notePadDrawing = notePadDrawing;
        //=======================================save the notepad data in tempsave folder

        int savedPageSlot = myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex);
        if (savedPageSlot == -1) //look for if this page has been saved before but not saved in this particular go
        {
            myXMLManager.bookData.listOfPageBuildID.Add(buildindex);
            myXMLManager.bookData.listOfPageDrawing.Add(pageDrawing);
        }
        else
        {
            myXMLManager.bookData.listOfPageDrawing[savedPageSlot] = pageDrawing;
        }
        yield return null;
        SceneDetails.loadingPageComplete = true;
    }

    /// <summary>
    /// Builds the same PageDrawing as StorePageToXML, then writes the whole book to FileName when
    /// SaveToFileAfter is true. Here hasTexture is set only when the image has drawing, and no old
    /// image file is deleted. Text is read from child 0 on the main board and from the nested input
    /// text on notepad pages.
    /// </summary>
    public IEnumerator StorePageToXMLAndThenSave(bool SaveToFileAfter, string FileName)
    {
        int buildindex = (SceneDetails.pageManager.gameObject.scene.buildIndex);

        PageDrawing pageDrawing = new PageDrawing();

        ScrollableDrawing scrollableDrawing = new ScrollableDrawing();

        bool HasTexture = myDrawable.DoesImageHaveTexture(myDrawable.scrollableTexture);
        if (HasTexture)
        {
            scrollableDrawing.hasTexture = HasTexture;
            myXMLManager.SaveTEMPImage(myDrawable.scrollableTexture, buildindex.ToString() + "-Scrollable.png");
        }

        for (int i = 0; i < myDrawable.scrollableRawImage.transform.childCount; i++)
        {
            Transform currentchild = myDrawable.scrollableRawImage.transform.GetChild(i);
            if (currentchild.GetComponent<WWWDrawButton>())
            {
                WebLink newWebLink = new WebLink();
                newWebLink.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                newWebLink.webAddress = currentchild.GetComponent<WWWDrawButton>().WebAddressString;
                scrollableDrawing.listOfWebLinks.Add(newWebLink);
            }
            else if (currentchild.GetComponent<DraggableDrawingText>())
            {
                RectTransform textPanelRectTransform = currentchild.GetComponent<RectTransform>();
                TextPanel textPanel = new TextPanel();
                textPanel.anchoredPosition = textPanelRectTransform.anchoredPosition;
                textPanel.sizeDelta = textPanelRectTransform.sizeDelta;
                textPanel.BackGroundColor = textPanelRectTransform.GetComponent<Image>().color;
                TMP_Text tempText = textPanelRectTransform.GetChild(0).GetComponent<TMP_Text>();
                textPanel.FontColor = tempText.color;
                textPanel.fontsize = (int)tempText.fontSize;
                textPanel.fontStyle = tempText.fontStyle;
                textPanel.text = tempText.text;
                if (tempText.font == drawTextController.Fonts[1])
                {
                    textPanel.fontUsed = 1;
                }
                else
                {
                    if (tempText.font == drawTextController.Fonts[2])
                    {
                        textPanel.fontUsed = 2;
                    }
                }
                scrollableDrawing.listOfTextPanels.Add(textPanel);
            }
            else
            {
                //we need to find out if it is the hide or peek panel
                if (currentchild.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent == true)
                {
                    HidePanel newHidePanel = new HidePanel();
                    newHidePanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                    newHidePanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.listOfHidePanels.Add(newHidePanel);
                }
                else
                {
                    PeekPanel newPeekPanel = new PeekPanel();
                    newPeekPanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                    newPeekPanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.peekPanel = newPeekPanel;
                }
            }
        }

        pageDrawing.scrollableDrawing = scrollableDrawing;

        yield return null;

        NotePadDrawing notePadDrawing = new NotePadDrawing();

        // The current notepad page is stored first so its latest strokes and items are included.
        notePadManager.StoreExistingPage();
        notePadManager.MoveAllChildrenToContainer(notePadManager.pageIndex);
        for (int np = 0; np < notePadManager.ListOfItemContainers.Count; np++)
        {
            NotePadPage notepadPage = new NotePadPage();
            HasTexture = myDrawable.DoesImageHaveTexture(notePadManager.notePadPages[np]);
            if (HasTexture)
            {
                notepadPage.hasTexture = HasTexture;
                myXMLManager.SaveTEMPImage(notePadManager.notePadPages[np], buildindex.ToString() + "-np-" + np.ToString() + ".png");
            }

            for (int i = 0; i < notePadManager.ListOfItemContainers[np].childCount; i++)
            {
                Transform currentchild = notePadManager.ListOfItemContainers[np].GetChild(i);
                if (currentchild.GetComponent<WWWDrawButton>())
                {
                    WebLink newWebLink = new WebLink();
                    newWebLink.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                    newWebLink.webAddress = currentchild.GetComponent<WWWDrawButton>().WebAddressString;
                    notepadPage.listOfWebLinks.Add(newWebLink);
                }
                else if (currentchild.GetComponent<DraggableDrawingText>())
                {
                    RectTransform textPanelRectTransform = currentchild.GetComponent<RectTransform>();

                    TextPanel textPanel = new TextPanel();
                    textPanel.anchoredPosition = textPanelRectTransform.anchoredPosition;
                    textPanel.sizeDelta = textPanelRectTransform.sizeDelta;
                    textPanel.BackGroundColor = textPanelRectTransform.GetComponent<Image>().color;
                    TMP_Text tempText = textPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                    textPanel.FontColor = tempText.color;
                    textPanel.fontsize = (int)tempText.fontSize;
                    textPanel.fontStyle = tempText.fontStyle;
                    textPanel.text = tempText.text;
                    if (tempText.font == drawTextController.Fonts[1])
                    {
                        textPanel.fontUsed = 1;
                    }
                    else
                    {
                        if (tempText.font == drawTextController.Fonts[2])
                        {
                            textPanel.fontUsed = 2;
                        }
                    }
                    notepadPage.listOfTextPanels.Add(textPanel);
                }
                else
                {
                    //we need to find out if it is the hide or peek panel
                    if (currentchild.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent == true)
                    {
                        HidePanel newHidePanel = new HidePanel();
                        newHidePanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                        newHidePanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                        notepadPage.listOfHidePanels.Add(newHidePanel);
                    }
                    else
                    {
                        PeekPanel newPeekPanel = new PeekPanel();
                        newPeekPanel.anchoredPosition = currentchild.GetComponent<RectTransform>().anchoredPosition;
                        newPeekPanel.sizeDelta = currentchild.GetComponent<RectTransform>().sizeDelta;
                        notepadPage.peekPanel = newPeekPanel;
                    }
                }
            }
            notePadDrawing.listOfNotePadPages.Add(notepadPage);
            yield return null;
        }
        pageDrawing.notePadDrawing = notePadDrawing;

        // Same add-or-replace by build index as StorePageToXML, keeping listOfPageBuildID and
        // listOfPageDrawing paired.
        int savedPageSlot = myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex);
        if (savedPageSlot == -1) //look for if this page has been saved before but not saved in this particular go
        {
            myXMLManager.bookData.listOfPageBuildID.Add(buildindex);
            myXMLManager.bookData.listOfPageDrawing.Add(pageDrawing);

        }
        else
        {
            myXMLManager.bookData.listOfPageDrawing[savedPageSlot] = pageDrawing;
        }
        yield return null;

        // The file is written only after bookData holds this page, so the saved book includes it.
        if (SaveToFileAfter == true)
        {
            myXMLManager.SaveBookDrawings(FileName);
            LightUpIndicatorIfTheCurrentPageIsSaved();
        }


        // Set last, so WaitForSceneToBeReady releases the blocker only after storing (and any
        // saving) is done.
        SceneDetails.loadingPageComplete = true;
    }

    /// <summary>
    /// Prepares a newly loaded page. Undo and redo start dimmed, and for task scenes the drawable
    /// is rewired, the main history reset, and the coroutine waits for dimension calculation. Only
    /// then are the notepad made and the textures passed on, so that DisplayCurrentPageDrawings
    /// loads into textures that are already set up.
    /// </summary>
    public IEnumerator ExecuteTasksForNewScene()
    {
        myDrawable.undoButton.raycastTarget = false;
        myDrawable.undoButton.color = dimmedWhite;
        myDrawable.redoButton.raycastTarget = false;
        myDrawable.redoButton.color = dimmedWhite;
        //the notepad is only visable and available in game scenes
        if (SceneDetails.isSceneATask)
        {
            ExecuteFirstRoundCalculations();
            // The main undo history starts empty for the new page: no steps taken and none undone.
            myDrawable.stepsTaken_main = 0; myDrawable.undoCounter_main = 0;
            //we need to wait for the first calculations
            while (myDrawable.CalculatingDimentions)
            {
                yield return null;
            }
            notePadManager.InstantiateNotePad();
            myDrawable.PassTheTexturesToRawImages();
            DisplayCurrentPageDrawings();
        }
    }
}
