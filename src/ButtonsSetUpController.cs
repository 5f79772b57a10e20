/*
 * Prepares the shared toolbar for each page that loads. Awake hands the inspector's button and
 * socket arrays to the static ButtonActions and caches sibling controllers. NewModuleLoaded then
 * runs once per page: InteractiveToolbarTasks sets navigation, exercise, show-more and audio
 * buttons from SceneDetails, layout offsets are adjusted differently for tasks and plain modules,
 * and the navigation bar is finally slid in or out. SceneDetails is the shared state read
 * throughout, while UISetUp disables navigation and hides the first sockets before any page is
 * ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonsSetUpController : MonoBehaviour
{
    /// <summary>
    /// Indexed with (int)UIButton values here and also handed to ButtonActions.UIButtons, so the
    /// array order has to match the UIButton enum.
    /// </summary>
    [SerializeField]
    public GameObject[] InteractionButtons;

    /// <summary>
    /// Used by position: element 0 becomes ButtonActions.Exercise_socket and is the flag for
    /// reactivating sockets, element 1 is the show-more socket, element 4 is hidden in the Games
    /// environment, and (int)ControlSocket.AVInteraction picks the AV socket.
    /// </summary>
    [SerializeField]
    public GameObject[] InteractionSockets;

    [SerializeField]
    public GameObject BookTypeSocket;

    [SerializeField]
    public GameObject PaintingPanelBlocker;

    [SerializeField]
    public GameObject PaintingPanelBlockerPartA;

    [SerializeField]
    public GameObject PaintingPanelBlockerPartB;

    [Header("User Interface")]
    [SerializeField]
    public AudioProgressBar audioProgressBar;

    [SerializeField]
    public GameObject video_Button;
    [SerializeField]
    public GameObject AvControls;

    private PopUpCanvasesController popUpCanvasesController;
    private WordListManager wordListManager;
    private WhiteBoardToolBarController whiteBoardToolBarController;

    [SerializeField]
    public RawImage backgroundWhitePanel;

    private GameMaster gameMaster;
    public CanvasGroup navigationCanvasGroup;
    public CanvasGroup whiteboardCanvasGroup;

    /// <summary>
    /// Set when the navigation bar slides in and cleared when it is hidden;
    /// ShowOrHideNavigationAndWhiteboardToolbars checks it so a bar already on screen is not
    /// animated again.
    /// </summary>
    public bool isUIVisible;
    public bool isWhiteboardVisible;

    public RectTransform whiteBoardPanelRect;
    public RectTransform uiInteractionGroupRect;

    private void Awake()
    {
        gameMaster = GetComponent<GameMaster>();
        // Gives the static ButtonActions the arrays that every UIButton and socket call below
        // works on.
        ButtonActions.UIButtons = InteractionButtons;
        ButtonActions.Exercise_socket = InteractionSockets[0];

        popUpCanvasesController = this.GetComponent<PopUpCanvasesController>();
        // The third pop-up canvas is expected to carry the WordListManager; the same index is used
        // again in DissableOrEnableExcerciseControls.
        wordListManager = popUpCanvasesController.PopUpCanvases[2].GetComponent<WordListManager>();

        whiteBoardToolBarController = GetComponent<WhiteBoardToolBarController>();
        SceneDetails.SetBookTypeButtonScript(BookTypeSocket.GetComponentInChildren<MyUIDropDown>());
    }

    /// <summary>
    /// One-shot request: when true, the next ShowOrHideNavigationAndWhiteboardToolbars call hides
    /// the bar instantly and resets the flag.
    /// </summary>
    internal bool forceThetaskToHideTheNavigationbar = false;

    /// <summary>
    /// Called after a page's module has loaded. Button states are set first, then the task or
    /// module layout, then the navigation bar is animated, unused assets are released and
    /// loadingPageComplete is raised last.
    /// </summary>
    public void NewModuleLoaded()
    {
        InteractiveToolbarTasks();
        DisableOrEnableBackground();
        popUpCanvasesController.SetPopUpCanvasesToUnloaded();
        if (SceneDetails.isSceneATask)
        {
            // Points the DraggableZoom on the game canvas's first grandchild at the RectTransform
            // that holds DrawAreaScrolable, using it as its content container.
            if (SceneDetails.GameCanvas && SceneDetails.GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<DraggableZoom>())
                SceneDetails.GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<DraggableZoom>().contentContainerRect = SceneDetails.pageManager.DrawAreaScrolable.transform.parent.GetComponent<RectTransform>();
            if (PaintingPanelBlockerPartA.activeInHierarchy)
            {
                PaintingPanelBlockerPartA.SetActive(false);
                PaintingPanelBlockerPartB.SetActive(false);

            }
            // Reset for every task page before the whiteboard toggle below.
            popUpCanvasesController.resizableOffsetMinY = 0;
            // Opens the whiteboard when it was chosen to be visible but is currently closed; this
            // runs before the layout block that reads isWhiteboardPanelVisible.
            if (SceneDetails.isWhiteboardPanelSelectedToBeVisible && !SceneDetails.isWhiteboardPanelVisible)
            {
                whiteBoardToolBarController.ToggleWhiteboardPanel();
            }
            if (SceneDetails.GameCanvas) // wider GameCanvasScrollBar
            {
                // With the whiteboard hidden the scrollbar's bottom offset becomes 98 and the
                // canvas content's 88; with it visible they become 175 and 124.5, keeping each x
                // offset unchanged.
                if (SceneDetails.isWhiteboardPanelVisible == false)
                {
                    if (SceneDetails.pageManager.GameCanvasScrollBar)
                        SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin.x, 98);
                    SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 88);
                }
                else
                {
                    if (SceneDetails.pageManager.GameCanvasScrollBar)
                        SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin.x, 175);
                    SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 124.5f);
                }
            }
        }
        else
        {
            // Plain modules never keep the whiteboard panel open.
            whiteBoardToolBarController.ForceToHideTheWhiteboardPanel();

            if (SceneDetails.pageManager.gameObject.scene.name == "Irregullar Verbs") // moves the scrollrectangle holldering everything up to make the right side statefull information (go up and go down info) available to be seen
            {
                RectTransform pageManagerRT = SceneDetails.pageManager.gameObject.scene.GetRootGameObjects()[2].transform.GetChild(0).GetComponent<RectTransform>();

                pageManagerRT.offsetMin = new Vector2(pageManagerRT.offsetMin.x, 92.5f);
            }
        }

        ShowOrHideNavigationAndWhiteboardToolbars();
        Resources.UnloadUnusedAssets();
        SceneDetails.loadingPageComplete = true;
    }

    /// <summary>
    /// Runs on every page load. DissableOrEnableExcerciseControls runs before
    /// DissableOrEnableAvControls, so on task pages the Captions state set by the show-more step is
    /// reset afterwards and ends up following moduleLinks.captionsImage.
    /// </summary>
    public void InteractiveToolbarTasks()
    {

        EnableGoUpAndHomeButtons();
        DisableOrEnableNextButtonIfAtLastPage();
        DisableOrEnableBackButtonIfAtFirstPage();
        DissableOrEnableExcerciseControls();
        DissableOrEnableAvControls();
        RenameUpwardsInfo();

    }
    #region InteractiveToolbarTasks
    void EnableGoUpAndHomeButtons()
    {
        ButtonActions.EnableButton(UIButton.Home);
        ButtonActions.EnableButton(UIButton.GoUp);
    }

    void DissableOrEnableAvControls()
    {
        // Stop, Captions and PlayPause are switched off first so each page starts from the same
        // state; only Captions and PlayPause can be enabled again below.
        if (ButtonActions.Is_Button_Active(UIButton.Stop))
        {
            ButtonActions.DisableButton(UIButton.Stop);
        }
        if (ButtonActions.Is_Button_Active(UIButton.Captions))
        {
            ButtonActions.DisableButton(UIButton.Captions);
        }

        if (SceneDetails.moduleLinks && SceneDetails.moduleLinks.captionsImage != null)
        {
            ButtonActions.EnableButton(UIButton.Captions);
        }

        bool thisTask_HasAudio = false;
        if (ButtonActions.Is_Button_Active(UIButton.PlayPause))
        {
            ButtonActions.DisableButton(UIButton.PlayPause);
        }

        // Audio counts as present when a ListenAndRead or StoryKaraoke module exists, or otherwise
        // when the sound manager has a main track.
        if (SceneDetails.DoWeHaveThisTypeOfTask(Modules.ListenAndRead) || SceneDetails.DoWeHaveThisTypeOfTask(Modules.StoryKaraoke))
        {
            thisTask_HasAudio = true;
        }
        else if (SceneDetails.soundManager && SceneDetails.soundManager.mainTrack != null)
        {
            thisTask_HasAudio = true;
        }

        if (thisTask_HasAudio)
        {
            ButtonActions.EnableButton(UIButton.PlayPause);
            audioProgressBar.gameObject.SetActive(true);
            // If audio was detected through the module type but no sound manager exists, PlayPause
            // stays enabled while the progress bar is hidden.
            if (SceneDetails.soundManager)
            {
                audioProgressBar.moduleAudioSource = SceneDetails.soundManager.audioSource;  // Make sure this line is happening after the Module loads in
                audioProgressBar.audioSliderBlocker.SetActive(true);
                // The slider restarts at 0 for the new page.
                audioProgressBar.slider.value = 0;
            }
            else
            {
                audioProgressBar.gameObject.SetActive(false);
                audioProgressBar.audioSliderBlocker.SetActive(false);
            }
        }
        else
        {
            audioProgressBar.gameObject.SetActive(false);
            audioProgressBar.audioSliderBlocker.SetActive(false);
        }

    }


    public void RenameUpwardsInfo()
    {
        // A null caption is not equal to string.Empty, so only an empty one falls back to "Lesson
        // Menu".
        if (SceneDetails.pageManager.GoUpCaption == string.Empty)
        {

            InfoBubbleActions.RenameUpwardsInfo("Lesson Menu");
        }
        else
        {

            InfoBubbleActions.RenameUpwardsInfo(SceneDetails.pageManager.GoUpCaption);
        }
    }
    #endregion

    #region ShowAvComponentsAndSocket
    /// <summary>
    /// Switches the socket area to AV mode: the show-more and AV sockets appear, ShowVideo is
    /// turned on and the word search, word list and grammar buttons are hidden.
    /// </summary>
    public void ShowAVComponentsANDSocket()
    {
        InteractionSockets[1].SetActive(true);       //showMore
        InteractionSockets[(int)ControlSocket.AVInteraction].SetActive(true);               //avInformation.

        ButtonActions.TurnOn(UIButton.ShowVideo);

        InteractionButtons[(int)UIButton.WordSearch].SetActive(false);
        InteractionButtons[(int)UIButton.WordList].SetActive(false);
        InteractionButtons[(int)UIButton.GrammarReference].SetActive(false);
    }

    /// <summary>
    /// Undoes the socket and button visibility set by ShowAVComponentsANDSocket; ShowVideo is not
    /// turned back off here.
    /// </summary>
    internal void RevertFromShowAVComponentsANDSocket()
    {
        InteractionSockets[1].SetActive(false);       //showMore
        InteractionSockets[(int)ControlSocket.AVInteraction].SetActive(false);               //avInformation.

        InteractionButtons[(int)UIButton.WordSearch].SetActive(true);
        InteractionButtons[(int)UIButton.WordList].SetActive(true);
        InteractionButtons[(int)UIButton.GrammarReference].SetActive(true);
    }
    #endregion


    public void ShowOrHideNavigationAndWhiteboardToolbars()
    {
        if (forceThetaskToHideTheNavigationbar)
        {
            // Cleared before hiding so the request applies to one call only.
            forceThetaskToHideTheNavigationbar = false;
            HideNavigationBar();
            return;
        }

        // Only the first module's type decides; a non-whiteboard page slides the bar in from y =
        // -100 to -11, or to 66.65967 above shown tools, only when it is not already visible.
        if (SceneDetails.moduleLogicArray[0].ReturnModuleType() != Modules.WhiteBoard && !isUIVisible)
        {

            uiInteractionGroupRect.anchoredPosition = new Vector2(0, -100);

            isUIVisible = true;

            navigationCanvasGroup.blocksRaycasts = true;
            navigationCanvasGroup.interactable = true;

            // A zero-duration fade restores full opacity at once after HideNavigationBar or the
            // whiteboard branch left it at 0.
            navigationCanvasGroup.LeanAlpha(1, 0f); // this will revert it to the right stage if the navigation bar was set to be hiden prior
            LeanTween.moveY(uiInteractionGroupRect, SceneDetails.isWhiteboardPanelVisible ? 66.65967f : -11, 0.4f).setEaseOutSine();
        }
        else if (SceneDetails.moduleLogicArray[0].ReturnModuleType() == Modules.WhiteBoard)
        {

            // Whiteboard pages always fade the bar out over 0.7 s and slide it to y = -100 over
            // 0.4 s, even when it is already hidden, and stop it taking input.
            isUIVisible = false;

            navigationCanvasGroup.blocksRaycasts = false;

            navigationCanvasGroup.interactable = false;
            navigationCanvasGroup.LeanAlpha(0, 0.7f);
            LeanTween.moveY(uiInteractionGroupRect, -100, 0.4f).setEaseInSine();
        }
    }

    /// <summary>
    /// Immediate form of the whiteboard branch: no tween, alpha 0 and anchoredPosition (0, -100),
    /// the same spot the slide-in starts from.
    /// </summary>
    internal void HideNavigationBar()
    {
        isUIVisible = false; // make sure that this bar stays here.

        navigationCanvasGroup.blocksRaycasts = false;
        navigationCanvasGroup.interactable = false;
        navigationCanvasGroup.alpha = 0;
        uiInteractionGroupRect.anchoredPosition = Vector2.down * 100;
    }


    void DisableOrEnableBackground()
    {
        // A white backing is used only when the page enables the whiteboard bar; otherwise the
        // panel becomes fully transparent.
        if (SceneDetails.pageManager.enableWhiteboardBar)
        {
            backgroundWhitePanel.color = Color.white;
        }
        else
        {
            backgroundWhitePanel.color = Color.clear;
        }
    }

    /// <summary>
    /// Called only for task pages. Without module links all four buttons are disabled; otherwise
    /// each one is turned on or off by whether its asset exists, and show-more needs at least one
    /// image.
    /// </summary>
    void DissableOrEnable_ShowMore_GrammarReference_Video()
    {
        if (!SceneDetails.moduleLinks) // i.e There is no showmore grammar and Video modules attached to the scene
        {
            ButtonActions.DisableButton(UIButton.ShowMore);
            ButtonActions.DisableButton(UIButton.GrammarReference);
            ButtonActions.DisableButton(UIButton.ShowVideo);
            ButtonActions.DisableButton(UIButton.Captions);
            return;
        }
        if (SceneDetails.moduleLinks.ReturnShowMore_Images().Length > 0)
        {
            ButtonActions.TurnOn(UIButton.ShowMore);
        }
        else
        {
            ButtonActions.TurnOff(UIButton.ShowMore);
        }
        if (SceneDetails.moduleLinks.ReturnGrammarReference_Image() != null)
        {
            ButtonActions.TurnOn(UIButton.GrammarReference);
        }
        else
        {
            ButtonActions.TurnOff(UIButton.GrammarReference);
        }
        if (SceneDetails.moduleLinks.ReturnCaptions_Image() != null)
        {
            ButtonActions.TurnOn(UIButton.Captions);
        }
        else
        {
            ButtonActions.TurnOff(UIButton.Captions);
        }
        if (SceneDetails.moduleLinks.ReturnVideo() == null)
        {
            ButtonActions.TurnOff(UIButton.ShowVideo);
        }
        else
        {
            if (SceneDetails.moduleLinks.ReturnVideo() != null)
            {
                ButtonActions.TurnOn(UIButton.ShowVideo);
            }
        }

    }


    void DissableOrEnableExcerciseControls()
    {
        if (SceneDetails.isSceneATask) // swap the exercise bar if this is a task or a module
        {
            // Task pages: the painting blocker is removed, and Check is untoggled and then
            // disabled for every new task.
            if (PaintingPanelBlocker.activeInHierarchy)
            {
                PaintingPanelBlocker.SetActive(false);
            }
            ButtonActions.SilentlyUntoggle(UIButton.Check);
            ButtonActions.DisableButton(UIButton.Check);

            if (!SceneDetails.WeNeedShowAllOn())
            {
                ButtonActions.DisableButton(UIButton.ShowAll);
            }
            else
            {
                ButtonActions.EnableButton(UIButton.ShowAll);
            }

            // Word list, word search and the show-more, grammar, video and captions buttons are
            // refreshed only on task pages.
            popUpCanvasesController.DissableOrEnableWordList();
            popUpCanvasesController.DissableOrEnableWordSearch();
            DissableOrEnable_ShowMore_GrammarReference_Video();

            // here is were we are back when the exercises need to be active.
            if (!InteractionSockets[0].activeInHierarchy)
            {
                // Sockets are reactivated only while socket 0 is hidden, which is the state a
                // module page leaves them in; in the Games environment socket 4 stays hidden.
                for (int i = 0; i < InteractionSockets.Length; i++)
                {
                    InteractionSockets[i].SetActive(true);
                }
                if (SceneDetails.Enviroment == Enviroment.Games)
                {
                    InteractionSockets[4].SetActive(false);
                }
            }
        }
        else //if this page its a module, return all the things to their standar values
        {
            // Module pages restore the painting blocker and hide every socket.
            if (!PaintingPanelBlocker.activeInHierarchy)
            {
                PaintingPanelBlocker.SetActive(true);
            }
            for (int i = 0; i < InteractionSockets.Length; i++)
            {
                InteractionSockets[i].SetActive(false);
            }

            // A whiteboard module drops the word list's loaded text; other modules set ShowAll
            // from WeNeedShowAllOn, as tasks do.
            if (SceneDetails.moduleLogicArray[0].ReturnModuleType() == Modules.WhiteBoard)
            {
                popUpCanvasesController.PopUpCanvases[2].gameObject.GetComponent<WordListManager>().LoadedTextAsset = null;
            }
            else
            {
                if (SceneDetails.WeNeedShowAllOn())
                {
                    ButtonActions.EnableButton(UIButton.ShowAll);
                }
                else
                {
                    ButtonActions.DisableButton(UIButton.ShowAll);
                }
            }
        }
    }




    /// <summary>
    /// Next and Previous follow NavigationModel's report of whether a neighbouring scene exists.
    /// </summary>
    void DisableOrEnableNextButtonIfAtLastPage()
    {
        if (NavigationModel.Does_next_scene_exist())
        {
            ButtonActions.EnableButton(UIButton.Next);
        }
        else
        {
            ButtonActions.DisableButton(UIButton.Next);
        }
    }

    void DisableOrEnableBackButtonIfAtFirstPage()
    {
        if (NavigationModel.Does_previous_scene_exist())
        {
            ButtonActions.EnableButton(UIButton.Previous);
        }
        else
        {
            ButtonActions.DisableButton(UIButton.Previous);
        }
    }

    void DisableSwitchIfNotPossible()
    {

    }

    void DisableOrEnableVideoControlsIfNoVideo()
    {
        ButtonActions.DisableButton(UIButton.Captions);
        ButtonActions.DisableButton(UIButton.PlayPause);
        ButtonActions.DisableButton(UIButton.Stop);

    }

    /// <summary>
    /// Starting state: painting blocker on, sockets 0 to 3 hidden, and Home, GoUp, Previous and
    /// Next disabled; EnableGoUpAndHomeButtons re-enables the first two on the next page load.
    /// </summary>
    internal void UISetUp()
    {
        PaintingPanelBlocker.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            gameMaster.buttonsSetUpController.InteractionSockets[i].SetActive(false);
        }
        ButtonActions.DisableButton(UIButton.Home);
        ButtonActions.DisableButton(UIButton.GoUp);
        ButtonActions.DisableButton(UIButton.Previous);
        ButtonActions.DisableButton(UIButton.Next);
    }
}
