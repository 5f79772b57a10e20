/*
 * Keeps the user's whiteboard settings in PlayerPrefs and applies them to the scene. Awake reads
 * each key with a default. It passes a value to its UI control or target only when the value
 * differs from that default. ChangeInIWBSettings is the entry point for the settings UI: it stores
 * a value and applies its effect, such as audio volume, cursor size, whiteboard panel visibility
 * or scroll speed. RestoreDefaultValues writes every key back and resets the controls.
 * TurnOnSettings and TurnOffSettings slide the panel in and out.
 */
using System.Collections;
using UnityEngine;

public class SettingsManager : MonoBehaviour
{
    public GameObject SettingsPanel;
    public RectTransform BlockPanel;

    GameMaster gameMaster;

    WhiteBoardToolBarController whiteBoardToolBarController;

    [SerializeField] CursorControllerUI CCUI;
    [SerializeField] Transform cursorImages;


    public MultipleButtonController tapTapUIController;

    public ToggleOnOff WhiteboardToolbarToggleOnOff;

    public SliderController scrollSpeedController;
    public SliderController volumeController;
    public SliderController pitchController;
    public SliderController cursorSizeController;

    /// <summary>
    /// Mirrors the TapTap key, which stores 0 for tap-tap and 1 otherwise.
    /// </summary>
    public bool isTapTap = true;
    public int scrollSpeed = 20;
    /// <summary>
    /// Used as the default for both the ScrollSpeed and CursorSize keys in Awake, and for
    /// ScrollSpeed in RestoreDefaultValues.
    /// </summary>
    const int initialazeCursorSize = 20;
    public int volume = 100;  //0-100, we will convert it to 0-1
    public int pitch = 1;
    public int cursorSize = 40;
    /// <summary>
    /// Child index under cursorImages whose Image sprite is the chosen cursor.
    /// </summary>
    [SerializeField] int cursorImageIndex = 4;


    public int MainMenuMusicIsOn = 1;
    public ToggleOnOff mainMusicToggle;
    const int initialazeCursorImageIndex = 4;

    public void Awake()
    {
        // Both components are looked up on this same GameObject, and later steps dereference them
        // without null checks.
        gameMaster = GetComponent<GameMaster>();
        whiteBoardToolBarController = GetComponent<WhiteBoardToolBarController>();

        // Because 0 means tap-tap, the UI control only needs setting up when the stored value is
        // 1.
        if (PlayerPrefs.GetInt("TapTap", 0) == 0)
        {
            isTapTap = true;
        }
        else
        {
            isTapTap = false;
            tapTapUIController.SetUp(1);
        }

        // The default of 1 means minimized, so the panel is opened at start only when the user
        // stored 0.
        if (PlayerPrefs.GetInt("WhiteboardToolBarMinimized", 1) == 0)
        {
            whiteBoardToolBarController.ToggleWhiteBoardPanelFromSettings();
            //Toggle On Off set up to on
            WhiteboardToolbarToggleOnOff.SetUp(0);
        }

        // Falls back to initialazeCursorSize when the key is absent, and the slider is touched
        // only for a stored custom value.
        scrollSpeed = PlayerPrefs.GetInt("ScrollSpeed", initialazeCursorSize);
        if (scrollSpeed != initialazeCursorSize)
            scrollSpeedController.SetUp(scrollSpeed);

        volume = PlayerPrefs.GetInt("Volume", 100);
        if (volume != 100)
        {
            volumeController.SetUp(volume);
            // A stored 40, for example, sets every AudioSource, inactive ones included, to 0.4; at
            // 100 the sources keep their own volumes.
            foreach (AudioSource audioSource in Object.FindObjectsByType<AudioSource>(FindObjectsInactive.Include, FindObjectsSortMode.None))
            {
                audioSource.volume = volume / 100f;
            } 
        }

        pitch = PlayerPrefs.GetInt("Pitch", 100);
        if (pitch != 100)
        {
            pitchController.SetUp(pitch);
        }

        cursorSize = PlayerPrefs.GetInt("CursorSize", initialazeCursorSize);
        if (cursorSize != initialazeCursorSize)
        {
            cursorSizeController.SetUp(cursorSize);
        }


        cursorImageIndex = PlayerPrefs.GetInt("CursorImageIndex", initialazeCursorImageIndex);
        if (cursorImageIndex != initialazeCursorImageIndex)
        {
            // The displayed cursor and the selected cursor both take the sprite of child
            // cursorImageIndex of cursorImages.
            CCUI.cursorImage.sprite = cursorImages.GetChild(cursorImageIndex).GetComponent<UnityEngine.UI.Image>().sprite;
            CCUI.selectedCursor = cursorImages.GetChild(cursorImageIndex).GetComponent<UnityEngine.UI.Image>().sprite;
        }

        MainMenuMusicIsOn = PlayerPrefs.GetInt("MainMenuMusicIsOn", 1);
        if (MainMenuMusicIsOn != 1)
        {
            mainMusicToggle.SetUp(MainMenuMusicIsOn);
        }
    }

    public void TurnOnSettings()
    {
        // The parent Canvas is enabled first so the slide-in is visible;
        // TurningOffSettings_coroutine disables it again after the slide-out.
        SettingsPanel.transform.parent.GetComponent<Canvas>().enabled = true;
        LeanTween.alpha(BlockPanel, 0.9f, 0.6f);
        LeanTween.moveX(SettingsPanel.GetComponent<RectTransform>(), -70f, 0.6f);
    }

    public void TurnOffSettings()
    {
        StartCoroutine(TurningOffSettings_coroutine());
    }

    /// <summary>
    /// value comes from the UI as a float and is truncated before storing, e.g. 37.8 is stored as
    /// 37; each case writes its matching PlayerPrefs key.
    /// </summary>
    public void ChangeInIWBSettings(IWBSettings IWBSetting, float value)
    {
        switch (IWBSetting)
        {
            case IWBSettings.DragAndDropisTapTap:
                if (value == 0)
                    isTapTap = true;
                else
                    isTapTap = false;
                
                PlayerPrefs.SetInt("TapTap", (int)value);
                ActivateCurrentValueIfDragAndDrop();
                break;
            case IWBSettings.WhiteboardMenuMinimized:
                PlayerPrefs.SetInt("WhiteboardToolBarMinimized", (int)value);
                // The requested visibility is recorded even outside tasks; the panel is toggled,
                // and the socket arrow rotated to match, only in a task scene whose current
                // visibility differs from the request.
                SceneDetails.isWhiteboardPanelSelectedToBeVisible = value == 0;

                if (value == 1)
                {
                    if (SceneDetails.isSceneATask && SceneDetails.isWhiteboardPanelVisible)
                    {
                        whiteBoardToolBarController.ToggleWhiteboardPanel();
                        whiteBoardToolBarController.toggleWhiteboardSocket.transform.GetChild(0).GetComponent<MyUIToggleWhiteBoardButton>().RotateButtonToZero();
                    }
                        
                }
                else
                {
                    if (SceneDetails.isSceneATask && !SceneDetails.isWhiteboardPanelVisible)
                    {
                        whiteBoardToolBarController.ToggleWhiteboardPanel();
                        whiteBoardToolBarController.toggleWhiteboardSocket.transform.GetChild(0).GetComponent<MyUIToggleWhiteBoardButton>().RotateButtonTo180();
                    }
                }
                    

                break;
            case IWBSettings.ScrollSpeed:
                scrollSpeed = (int)value;
                PlayerPrefs.SetInt("ScrollSpeed", (int)value);
                // Scroll speed reaches a page only when a PageManager is registered in
                // SceneDetails.
                if (SceneDetails.pageManager)
                    SceneDetails.pageManager.CalibrateSceneSettings(gameMaster);
                break;
            case IWBSettings.Volume:
                volume = (int)value;
                PlayerPrefs.SetInt("Volume",(int)value);
                foreach (AudioSource audioSource in Object.FindObjectsByType<AudioSource>(FindObjectsInactive.Include, FindObjectsSortMode.None))
                {
                    audioSource.volume = volume / 100f;
                }
                break;
            case IWBSettings.Pitch:
                pitch = (int)value;
                PlayerPrefs.SetInt("Pitch", (int)value);
                break;
            case IWBSettings.CursorSize:
                cursorSize = (int)value;
                PlayerPrefs.SetInt("CursorSize", (int)value);
                // Cursor size takes effect at once, while pitch and main menu music are only
                // stored and kept in their fields.
                CCUI.ResizeCursor(cursorSize);
                break;
            case IWBSettings.CursorIndex:
                // The cursor sprite is not changed by this case; only the field and the key are
                // updated.
                cursorImageIndex = (int)value;
                PlayerPrefs.SetInt("CursorImageIndex", (int)value);
                break;
            case IWBSettings.MainMenuMusic:
                MainMenuMusicIsOn = (int)value;
                PlayerPrefs.SetInt("MainMenuMusicIsOn", (int)value);
                break;
        }
        
    }

    void ActivateCurrentValueIfDragAndDrop()
    {
        // Only a DragAndDrop task has a DragAndDropLogic to update, and the first one found in the
        // scene receives the new mode.
        if (SceneDetails.DoWeHaveThisTypeOfTask(Modules.DragAndDrop))
        {
           FindFirstObjectByType<DragAndDropLogic>().isTapTap = isTapTap;
        }
    }

    public void RestoreDefaultValues()
    {
        //TapTap
        PlayerPrefs.SetInt("TapTap", 0);//bool
        isTapTap = true;
        tapTapUIController.SetUp(0);

        //WhiteBoardMiniToolbar
        PlayerPrefs.SetInt("WhiteboardToolBarMinimized", 1);//bool

        // The toggle is called only when the panel is shown, to hide it, before both flags are
        // cleared to false; the arrow is turned back either way.
        if (SceneDetails.isWhiteboardPanelVisible)
            whiteBoardToolBarController.ToggleWhiteboardPanel();
        whiteBoardToolBarController.toggleWhiteboardSocket.transform.GetChild(0).GetComponent<MyUIToggleWhiteBoardButton>().RotateButtonToZero();
        SceneDetails.isWhiteboardPanelSelectedToBeVisible = false;
        SceneDetails.isWhiteboardPanelVisible = false;

        WhiteboardToolbarToggleOnOff.SetUp(1);
        
        //ScrollSpeed
        PlayerPrefs.SetInt("ScrollSpeed", initialazeCursorSize);
        scrollSpeed = initialazeCursorSize;
        scrollSpeedController.SetUp(scrollSpeed);
        
        //Volume
        PlayerPrefs.SetInt("Volume", 100);
        volume = 100;
        volumeController.SetUp(volume);
        
        //Pitch
        PlayerPrefs.SetInt("Pitch", 100);
        pitch = 100;
        pitchController.SetUp(pitch);

        //Cursor size
        PlayerPrefs.SetInt("CursorSize", 40);
        cursorSize = 40;
        cursorSizeController.SetUp(cursorSize);
        
        cursorImageIndex = initialazeCursorImageIndex;
        PlayerPrefs.SetInt("CursorImageIndex", initialazeCursorImageIndex);
        // Applied through CursorControllerStatic here, whereas Awake sets the sprite on CCUI
        // directly.
        CursorControllerStatic.SetSelectedCursor(cursorImages.GetChild(cursorImageIndex).GetComponent<UnityEngine.UI.Image>().sprite);

        MainMenuMusicIsOn = 1;
        PlayerPrefs.SetInt("MainMenuMusicIsOn", 1);
        mainMusicToggle.SetUp(MainMenuMusicIsOn);


        // SceneDetails.moduleLogicArray must be non-null and non-empty here, since element 0 is
        // read directly.
        if (SceneDetails.moduleLogicArray[0] != null)
        {
            if(SceneDetails.DoWeHaveThisTypeOfTask(Modules.DragAndDrop))
                gameMaster.pageManager.ModuleOfTask.GetComponent<DragAndDropLogic>().isTapTap = true; //Avoid FindObjectOfType<DragAndDropLogic>(), because later we may turn the serialized line inactive
        }

        // Every AudioSource, inactive ones included, goes back to full volume 1, matching the
        // stored 100.
        foreach (AudioSource audioSource in Object.FindObjectsByType<AudioSource>(FindObjectsInactive.Include, FindObjectsSortMode.None))
        {
            audioSource.volume = 1;
        }
    }



    /// <summary>
    /// Waits the same 0.6 s as both tweens before disabling the Canvas, so the slide-out finishes
    /// on screen.
    /// </summary>
    IEnumerator TurningOffSettings_coroutine()
    {
        LeanTween.moveX(SettingsPanel.GetComponent<RectTransform>(), 1790f, 0.6f);
        LeanTween.alpha(BlockPanel, 0f, 0.6f);
        yield return new WaitForSeconds(0.6f);
        SettingsPanel.transform.parent.GetComponent<Canvas>().enabled = false;
    }

}
