/*
 * Shows and hides a set of popup panels indexed by button ID 0 to 5. The four parallel arrays
 * isCanvasOpen, isCanvasLoaded, PopUpCanvases and CanvasGroups are indexed by that ID and must be
 * the same length. ShowAndHidePopUpPanels flips the open flag, then OpenPopUpPanel either runs a
 * panel's first-time setup or enables or disables the loaded canvas. CloseOtherPopUpPanels then
 * shuts every other open panel and untoggles its button. VisibleWindowModel_static.VisibleWindow
 * is kept in step, and separate methods turn the word search and word list buttons on or off from
 * scene state.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopUpCanvasesController : MonoBehaviour
{

    public bool[] isCanvasOpen;
    public bool[] isCanvasLoaded;
    public Canvas[] PopUpCanvases;
    public CanvasGroup[] CanvasGroups;
    public float resizableOffsetMinY;

    public GameObject audioProgressBar;

    public ShowVideoManager showVideoManager;

    public WordSearchManager wordSearchManager;

    public WordListManager wordListManager;

    ButtonsSetUpController buttonsSetUpController;

    void Awake()
    {
        buttonsSetUpController = GetComponent<ButtonsSetUpController>();
    }

    /// <summary>
    /// Loops over isCanvasLoaded, so the other two arrays need at least as many entries;
    /// isCanvasOpen is left as it was. The next open of each panel goes through the first-time
    /// setup branch again.
    /// </summary>
    public void SetPopUpCanvasesToUnloaded()
    {
        for (int i = 0; i < isCanvasLoaded.Length; i++)
        {
            isCanvasLoaded[i] = false;
            PopUpCanvases[i].enabled = false;
            CanvasGroups[i].enabled = false;
        }
    }

    public void ShowAndHidePopUpPanels(int buttonID)
    {
        // Only panel 5 leaves the PlayPause and Stop buttons enabled.
        if(buttonID != 5)
        {
            ButtonActions.DisableButton(UIButton.PlayPause);
            ButtonActions.DisableButton(UIButton.Stop);
        }
        // The flag must flip before OpenPopUpPanel reads it. Example: isCanvasOpen[2] false
        // becomes true, so the word list panel opens and others close.
        isCanvasOpen[buttonID] = !isCanvasOpen[buttonID];
        OpenPopUpPanel(buttonID);
        CloseOtherPopUpPanels(buttonID);
    }

    public void CloseOtherPopUpPanels(int buttonID)
    {
        for (int i = 0; i < PopUpCanvases.Length; i++)
        {
            // Passing -1 matches no index, so every open panel closes.
            if (isCanvasOpen[i] && buttonID != i)
            {
                PopUpCanvases[i].enabled = false;
                CanvasGroups[i].enabled = false;
                isCanvasOpen[i] = false;
                // Panel toggle buttons start at UIButton.ShowMore, so panel i maps to
                // button ShowMore + i.
                ButtonActions.SilentlyUntoggle((int)UIButton.ShowMore + i);
            }
        }
        // Opening any panel but 4 resets the captions info label; panel 4 instead silently toggles
        // the Captions button on when the video window is visible and the module has captions
        // text.
        if (buttonID != 4)
        {
            InfoBubbleActions.RenameCaptionsInfo("Listening Scripts");
        }
        else
        {
            if((VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video) && (SceneDetails.moduleLinks.ReturnCaptions_TXT()))
            {
                ButtonActions.SilentlyToggle(UIButton.Captions);
            }
        }
    }

    public void CloseSecondaryWindows()
    {
        // Closes all panels through the -1 ID, then untoggles buttons.
        CloseOtherPopUpPanels(-1);
        ButtonActions.UnToggle();
    }

    public void CaptionsButtonPressed()
    {
        // In the video window the Captions button starts or stops captions by its toggle state;
        // elsewhere it toggles popup panel 5.
        if(VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            if(SceneDetails.moduleLinks.captionsTXT != null)
            {
                if(ButtonActions.UIButtons[(int)UIButton.Captions].GetComponent<MyUIToggle>().isToggled == true)
                {
                    showVideoManager.PlayCaptions();
                }
                else
                {
                    showVideoManager.StopCaptions();
                }
            }
        }
        else
        {
            ShowAndHidePopUpPanels(5);
            CloseOtherPopUpPanels(5);
        }
    }

    public void DissableOrEnableWordSearch()
    {
        // Task scenes always turn WordSearch on and skip the reset; Speaking modules reset the
        // search, and any other module leaves it unchanged.
        if (SceneDetails.isSceneATask)
        {
            ButtonActions.TurnOn(UIButton.WordSearch);
            return;
        }

        if (SceneDetails.moduleLogicArray[0].ReturnModuleType() == Modules.Speaking)
        {
            ResetWordSearch();
        }


    }

    public void ResetWordSearch()
    {
        // Resets the search view by hiding its items, selecting tab 0 and clearing the search tab.
        wordSearchManager.itemsHidden = true;

        wordSearchManager.TabSystemForWordSearch.TabRequest(0);
        wordSearchManager.ResetTheSearchTab();
    }

    public void DissableOrEnableWordList()
    {
        // The word list button is on only outside Grammarbook, when the page manager allows it and
        // a text asset is loaded; every other path turns it off.
        if (SceneDetails.Enviroment != Enviroment.Grammarbook)
        {
            if (!SceneDetails.pageManager.showWordList)
            {
                ButtonActions.TurnOff(UIButton.WordList);
                return;
            }

            if (wordListManager.LoadedTextAsset)
            {
                ButtonActions.TurnOn(UIButton.WordList);
                return;
            }
            ButtonActions.TurnOff(UIButton.WordList);
        }
        else
        {
            ButtonActions.TurnOff(UIButton.WordList);
        }
    }

    void OpenPopUpPanel(int buttonID)
    {
        // Currently only prints a message.
        ScaleResizableComponentIfNotTheCorrectSize(buttonID);
        // A loaded panel is enabled or disabled by its open flag; an unloaded one is activated,
        // set up, enabled and marked loaded regardless of that flag.
        if (isCanvasLoaded[buttonID])
        {
            if (isCanvasOpen[buttonID])
            {
                PopUpCanvases[buttonID].enabled = true;
                CanvasGroups[buttonID].enabled = true;

                if (SceneDetails.moduleLinks && SceneDetails.pageManager)
                {
                    SceneDetails.pageManager.GameCanvasScrollBar.SetActive(false);
                }
                // The window enum value is the ID plus one, so panel 4 sets (VisibleWindows)5.
                VisibleWindowModel_static.VisibleWindow = (VisibleWindows)(buttonID + 1);
            }
            else
            {
                PopUpCanvases[buttonID].enabled = false;
                CanvasGroups[buttonID].enabled = false;
                VisibleWindowModel_static.VisibleWindow = VisibleWindows.Module;

                
                if (SceneDetails.GameCanvas)
                {
                    SceneDetails.GameCanvas.enabled = true;
                    
                    // Needs a WhiteboardInteraction on this object; the scroll bar returns only at
                    // zoom step 0.
                    if (this.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0 && SceneDetails.pageManager.GameCanvasScrollBar)
                    {
                        SceneDetails.pageManager.GameCanvasScrollBar.SetActive(true);
                    }

                }
                else
                {
                    // Without a game canvas, the closed panel is marked unloaded, so its setup
                    // runs again on the next open.
                    isCanvasLoaded[buttonID] = false;
                }

                // Brings back the audio progress bar when a main track exists, and shows its
                // blocker while audio is not playing.
                if (SceneDetails.soundManager && SceneDetails.soundManager.audioSource != null && SceneDetails.soundManager.mainTrack != null)
                {
                    audioProgressBar.SetActive(true);
                    if (!SceneDetails.soundManager.audioSource.isPlaying)
                    {
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                    }
                }

            }

        }
        else
        {
            PopUpCanvases[buttonID].gameObject.SetActive(true);

            switch (buttonID)
            {
                case 0:
                    if (SceneDetails.GameCanvas)
                    {
                        // The Show More panel hides the game canvas while it is set up.
                        SceneDetails.GameCanvas.enabled = false;
                    }
                    PopUpCanvases[0].GetComponent<ShowMoreManager>().InstantiateCanvas();

                    break;
                case 1:
                    if (SceneDetails.GameCanvas)
                    {
                        // With a game canvas, the word search is instantiated and uses the frame
                        // without an exit button; without one, it skips InstantiateCanvas and
                        // shows the exit button and its matching frame.
                        wordSearchManager.InstantiateCanvas();

                        PopUpCanvases[1].GetComponent<WordSearchManager>().ExitButton.SetActive(false);
                        wordSearchManager.transform.GetChild(0).GetComponent<Image>().sprite = wordSearchManager.OrangeFrame;
                    }
                    else
                    {
                        wordSearchManager.transform.GetChild(0).GetComponent<Image>().sprite = wordSearchManager.OrangeFrameWithExit;
                        PopUpCanvases[1].GetComponent<WordSearchManager>().ExitButton.SetActive(true);
                    }
                    break;
                case 2:
                    PopUpCanvases[2].GetComponent<WordListManager>().InstantiateCanvas();
                    break;
                case 3:
                    PopUpCanvases[3].GetComponent<GrammarReferenceManager>().InstantiateCanvas();
                    break;
                case 4:
                    showVideoManager.InstantiateCanvas();
                    break;
                case 5:
                    PopUpCanvases[5].GetComponent<CaptionsManager>().InstantiateCanvas();
                    // Needs SceneDetails.pageManager to be set, since this line has no null check.
                    SceneDetails.pageManager.GameCanvasScrollBar.SetActive(false);

                    break;
            }
            PopUpCanvases[buttonID].enabled = true;
            CanvasGroups[buttonID].enabled = true;
            isCanvasLoaded[buttonID] = true;
            VisibleWindowModel_static.VisibleWindow = (VisibleWindows)(buttonID + 1);
        }

    }

    void ScaleResizableComponentIfNotTheCorrectSize(int buttonID)
    {
        print("no resize");
    }
}
