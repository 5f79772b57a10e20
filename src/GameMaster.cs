/*
 * Drives scene changes and the toolbar actions for the loaded module. SceneLoading_coroutine swaps
 * the previous module scene for the requested build index. It then copies the new scene's
 * PageManager, game canvas, module logic components and sound manager into the static
 * SceneDetails. Check, ShowAll and PauseButtonPressed read those fields back, so they assume a
 * module scene has finished loading. SceneDetails.loadingPageComplete is cleared whenever a load
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(WhiteboardInteraction), typeof(ButtonsSetUpController), typeof(PopUpCanvasesController))]
[RequireComponent(typeof(AVController))]
public class GameMaster : MonoBehaviour
{
    public int targetFrame = 100;
    const int indexOfLastNonExerciseModule = 1;

    public WhiteboardInteraction whiteboardInteraction;
    public ButtonsSetUpController buttonsSetUpController;
    public AVController avController;

    PopUpCanvasesController popUpCanvasesController;


    public PageManager pageManager;
    public Scene newlyLoadedScene, ModuleScene;
    public ShowVideoManager showVideoManager;
    public WordSearchManager wordSearchManager;
    public SceneTransition sceneTransition;
    public SettingsManager settingsManager;

    public AudioSource audioSource;


    public void Awake()
    {
        // With vSyncCount at 1, Unity paces frames to the display refresh and ignores
        // targetFrameRate on most platforms.
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = targetFrame;

        whiteboardInteraction = GetComponent<WhiteboardInteraction>();

        buttonsSetUpController = GetComponent<ButtonsSetUpController>();
        popUpCanvasesController = GetComponent<PopUpCanvasesController>();
        avController = GetComponent<AVController>();

        settingsManager = GetComponent<SettingsManager>();
    }

    /// <summary>
    /// Unloads the scene at SceneDetails.LoadedModulePath and loads build index _sceneIndex
    /// additively in its place, then caches the new scene's objects. Every load method in this
    /// class ends up here.
    /// </summary>
    IEnumerator SceneLoading_coroutine(int _sceneIndex)
    {
        SoundManager_static.StopAudioFX();
        SceneDetails.CurrentSceneBuildIndex = _sceneIndex;

        // stop media
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            showVideoManager.StopVideo();
        }
        else if (SceneDetails.soundManager)
        {
            SceneDetails.soundManager.StopMedia();
            SceneDetails.soundManager.StopTheCurrentSACoroutine();
        }

        SoundManager_static.StopAudioFX();
        sceneTransition.PlayTransitionAnimationEnter();

        // With allowSceneActivation false, Unity loads the scene only up to 0.9 progress and then
        // waits; the loop below releases it.
        AsyncOperation newSceneLoading = SceneManager.LoadSceneAsync(_sceneIndex, LoadSceneMode.Additive);
        newSceneLoading.allowSceneActivation = false;
        yield return null;
        // One frame plus 0.4 s pass between starting the enter transition and unloading the old
        // scene.
        yield return new WaitForSeconds(0.4f);

        whiteboardInteraction.ResetZoomPanel();

        // LoadedModulePath still names the previous scene here. It is replaced by the new scene's
        // path only after both operations finish, and the next load unloads that path.
        AsyncOperation sceneUnloading = SceneManager.UnloadSceneAsync(SceneDetails.LoadedModulePath);

        while (!newSceneLoading.isDone)
        {
            if (newSceneLoading.progress >= 0.9f)
                newSceneLoading.allowSceneActivation = true;
            yield return null;
        }

        sceneTransition.PlayTransitionAnimationExit();
        popUpCanvasesController.CloseSecondaryWindows();

        while (!sceneUnloading.isDone)
        {
            yield return null;
        }

        newlyLoadedScene = SceneManager.GetSceneByBuildIndex(_sceneIndex);
        SceneDetails.LoadedModulePath = newlyLoadedScene.path;

        GameObject[] sceneRootObjects = newlyLoadedScene.GetRootGameObjects();

        // The loop stops at Game_canvas, so a PageManager root that comes after it in the root
        // order is not found, and pageManager keeps the previous scene's value.
        for (int i = 0; i < sceneRootObjects.Length; i++)
        {

            if (sceneRootObjects[i].name == "PageManager")
            {
                pageManager = sceneRootObjects[i].GetComponent<PageManager>();
                SceneDetails.pageManager = pageManager;
            }

            if (sceneRootObjects[i].name == "Game_canvas")
            {
                SceneDetails.GameCanvas = sceneRootObjects[i].GetComponent<Canvas>();
                break;
            }
        }


        if (pageManager.ModuleOfTask != null)
        {
            // Every IInteractiveModuleLogic component on the module object is collected, and Check
            // and ShowAll fan out to each of them.
            SceneDetails.moduleLogicArray = pageManager.ModuleOfTask.GetComponents<IInteractiveModuleLogic>();

            SceneDetails.isSceneATask = pageManager.IsTask;

            if (SceneDetails.isSceneATask)
            {
                SoundManager_static.StopMusic();
            }
            //specifies build index of the lesseons submenu the user should return to upon exit of any lesson  
            else if (SceneDetails.moduleLogicArray[0].ReturnModuleType() == Modules.SubMenu)
            {
                SceneDetails.lessonBuildIndex = _sceneIndex;
            }


            SceneDetails.moduleLinks = pageManager.ModuleOfTask.GetComponent<ShowMoreGrammarReferenceVideoLinks>();
            SceneDetails.pageManager.CalibrateSceneSettings(this);
            for (int i = 0; i < SceneDetails.moduleLogicArray.Length; i++)
                SceneDetails.moduleLogicArray[i].PassGameMaster(this);

            pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().PassGameMaster(this);

            // caching the a/v manager and assigning the gameMaster
            SceneDetails.soundManager = pageManager.ModuleOfTask.GetComponent<SAMaster>();
            // A module without an SAMaster leaves soundManager null. The next load then skips
            // stopping its media, and PauseButtonPressed needs it set outside video mode.
            if (SceneDetails.soundManager)
            {
                SceneDetails.soundManager.gameMaster = this;
            }

            VisibleWindowModel_static.VisibleWindow = VisibleWindows.Module;
        }
        else
        {
            // Check and ShowAll loop over this array, so they must not be called for a scene
            // without a ModuleOfTask.
            SceneDetails.moduleLogicArray = null;
        }

        whiteboardInteraction.WhiteBoardToolBarTasks();
        buttonsSetUpController.NewModuleLoaded();
        StartCoroutine(whiteboardInteraction.ExecuteTasksForNewScene());
    }

    IEnumerator PlayVideoWhenPrepared()
    {
        while (!showVideoManager.videoPlayer.isPrepared)
        {
            yield return null;
        }
        showVideoManager.PlayVideo();
    }

    public void LoadAndUnload(string newScene)
    {
        // Unlike LoadSceneByPath and LoadSceneById, this starts a load even while another one is
        // in progress.
        SceneDetails.loadingPageComplete = false;

        // GetBuildIndexByScenePath returns -1 for a path that is not in the build settings.
        int newSceneIndex = SceneUtility.GetBuildIndexByScenePath(newScene);

        StartCoroutine(SceneLoading_coroutine(newSceneIndex));
    }
    public void LoadSceneByPath(string scenePath)
    {
        // A load is refused while loadingPageComplete is false, that is, until the previous load
        // has been marked complete.
        if (SceneDetails.loadingPageComplete == false)
            return;

        SceneDetails.loadingPageComplete = false;

        int newSceneIndex = SceneUtility.GetBuildIndexByScenePath(scenePath);

        StartCoroutine(SceneLoading_coroutine(newSceneIndex));
    }
    public void LoadSceneById(int sceneIndex)
    {
        if (SceneDetails.loadingPageComplete == false)
            return;

        SceneDetails.loadingPageComplete = false;

        StartCoroutine(SceneLoading_coroutine(sceneIndex));
    }

    public void Reset()
    {
        // StartCoroutine runs the load coroutine up to its first yield right away, so its
        // media-stop branch sees the visible window before it is set back to Module below. If a
        // load is already running, only the video stop and the window change happen.
        LoadSceneByPath(SceneDetails.LoadedModulePath);

        if (showVideoManager.videoClip != null)
        {
            showVideoManager.StopVideo();
        }
        VisibleWindowModel_static.VisibleWindow = VisibleWindows.Module;
    }
    public void Check(bool playSound = true)
    {
        List<bool> boolList = new List<bool>();

        for (int i = 0; i < SceneDetails.moduleLogicArray.Length; i++)
            boolList.Add(SceneDetails.moduleLogicArray[i].Check((ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<IInteractiveButton>().isToggleOn())));

        // The non-short-circuit & always looks up the toggle component, even when playSound is
        // false. The sound plays only when both are true.
        if (playSound & ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<MyUIToggle>().isToggled)
            SoundManager_static.PlayExerciseResult(MyGameUtilities.AreAllValuesTrue(boolList));
    }
    public void ShowAll()
    {
        // With Show All on, every module shows its answers and the Check button is turned off.
        // Turning Show All off restores each module's player selections.
        if (ButtonActions.UIButtons[(int)UIButton.ShowAll].GetComponent<IInteractiveButton>().isToggleOn() == true)
        {
            for (int i = 0; i < SceneDetails.moduleLogicArray.Length; i++)
                SceneDetails.moduleLogicArray[i].ShowAll(true);

            //('  ') deactivate constantly checking
            ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<IInteractiveButton>().TurnOffButton();
        }
        else
        {
            for (int i = 0; i < SceneDetails.moduleLogicArray.Length; i++)
                SceneDetails.moduleLogicArray[i].ReInstatePlayerSelections();

            //('  ') check whether to reimplement constantly checking

            if (ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<IInteractiveButton>().isToggleOn() == true)
            {
                // While Check is still toggled on, the restored selections are rechecked without
                // sound, and the button is turned on and toggled silently.
                Check(playSound: false);
                ButtonActions.TurnOn(UIButton.Check);
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
            else
            {
                // Otherwise Check is turned on as soon as one module asks for it, and the
                // remaining modules are not asked.
                for (int i = 0; i < SceneDetails.moduleLogicArray.Length; i++)
                    if (SceneDetails.moduleLogicArray[i].ShouldCheckReActivate())
                    {
                        ButtonActions.TurnOn(UIButton.Check);
                        return;
                    }
            }
        }
    }
    public void SwitchButtonState(UIButton ButtonType)
    {
        // Only the Check button type is acted on; other values are ignored.
        if (ButtonType == UIButton.Check)
        {
            ButtonActions.ActivateOrDeactivateButton(UIButton.Check);
        }
    }

    public void PauseButtonPressed()
    {
        ButtonActions.UIButtons[(int)UIButton.PlayPause].GetComponent<NonDrawingGraphic>().raycastTarget = true; // (' . ') set pause as on

        ButtonActions.UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().SetByCodeToPlayState();

        avController.PauseButtonPressed();

        // In video mode only the video is paused. Otherwise the scene's sound manager and the
        // audio progress bar are paused, so SceneDetails.soundManager must be non-null.
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            showVideoManager.PauseVideo();
        }
        else
        {
            SceneDetails.soundManager.PauseMedia();
            avController.audioProgressBar.PauseAudioBar();
        }
    }

    public void ShowAVSocket()
    {
        buttonsSetUpController.InteractionSockets[(int)ControlSocket.AVInteraction].SetActive(true);
    }
}
