/*
 * Holds which full-screen window is visible and runs the UI and audio hand-over whenever that
 * window changes. Assigning VisibleWindow runs ActionsToDoWhenLeavingTheVideoWindow first if the
 * old window was Video. It then runs the case for the new window, which shows or hides the panel
 * blockers, the game canvas and the audio progress bar. That case also pauses, stops or restarts
 * the current audio and sets the play/pause, stop and captions buttons. The backing field is
 * written only at the end, so each case can still read the window being left. The static scene
 * references must be assigned before the first change of window.
 */
using System;

using UnityEngine;


public static class VisibleWindowModel_static
{
    /// <summary>
    /// Scene objects assigned from outside this class; the setter uses them without null checks,
    /// and PaintingPanelBlocker is shown for every overlay window except Painting.
    /// </summary>
    public static GameObject PaintingPanelBlocker, audioProgressBar;
    /// <summary>
    /// Its video player is checked when returning to Module and when leaving Video. On entering
    /// Video it resizes the screen, starts playback and parses captions.
    /// </summary>
    public static ShowVideoManager showVideoManager;
    /// <summary>
    /// Only ever activated, on entering Painting; nothing in this class turns it off again.
    /// </summary>
    public static GameObject UIPanelBlocker;
    /// <summary>
    /// Used only on entering Painting, to put the whiteboard panels back into draw mode.
    /// </summary>
    public static WhiteboardInteraction whiteboardInteraction;
    /// <summary>
    /// Used only when leaving Video while the video is still playing, to stop it through the AV
    /// controller.
    /// </summary>
    public static AVController avController;

    /// <summary>
    /// During the setter this still holds the window being left, because it is overwritten only
    /// after the switch.
    /// </summary>
    private static VisibleWindows _visibleWindow;
    public static VisibleWindows VisibleWindow { get => _visibleWindow;
        set
        {
            // Assigning the current window again skips every transition step and only rewrites the
            // same value.
            if(value != _visibleWindow)
            {
                // The Video cleanup runs before the new window's case, so that case can override
                // the button states it leaves; for example, Module re-checks captionsImage.
                if (_visibleWindow == VisibleWindows.Video)
                {
                    ActionsToDoWhenLeavingTheVideoWindow(); 
                }

                // Each case describes entering the window named by value; branches that test
                // _visibleWindow are reacting to where the user came from.
                switch (value)
                {
                    // Back to the module itself: clicks pass through again, any video is paused,
                    // and the transport buttons are rebuilt from the audio source's current clip,
                    // position and play state.
                    case VisibleWindows.Module:
                        Debug.Log("back to module");

                        //deactivate the blocker that prevents any clicks from passing through to the module below the painting scene and pause the video 
                        if (PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(false);
                        }
                        // Runs no matter which window is being left, so showVideoManager and its
                        // video player must exist even in modules without video.
                        if (showVideoManager.videoPlayer.isPlaying)
                        {
                            showVideoManager.PauseVideo();
                        }

                        //show the canvas
                        if (SceneDetails.GameCanvas)
                        {
                            SceneDetails.GameCanvas.enabled = true;
                            //activate play pause and stop buttons if they should activate
                            if (SceneDetails.soundManager)
                            {
                                // Button states depend on the window being left and on the audio
                                // state. For example, coming from WordList with the main track
                                // paused at 12.5 s gives clip == mainTrack and time > 0, so
                                // PlayPause and Stop are both enabled.
                                if (SceneDetails.soundManager.mainTrack)
                                {
                                    // Painting hid the progress bar, so only a return from
                                    // Painting shows it again, with its slider blocker on.
                                    if (_visibleWindow == VisibleWindows.Painting)
                                    {
                                        audioProgressBar.SetActive(true);
                                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                                    }
                                    // Coming back from Captions or ShowMore goes to the else
                                    // branch: Stop is disabled and PlayPause is enabled only if
                                    // some clip is loaded.
                                    if(_visibleWindow != VisibleWindows.Captions && _visibleWindow != VisibleWindows.ShowMore)
                                    {
                                        if (SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack)
                                        {
                                            // A time above zero means the main track has been
                                            // started and not rewound, whether it is paused or
                                            // playing now.
                                            if (SceneDetails.soundManager.audioSource.time > 0)
                                            {
                                                //set play stop active interactavble
                                                //but dont change the state of the play pause button                                
                                                ButtonActions.EnableButton(UIButton.PlayPause);
                                                ButtonActions.EnableButton(UIButton.Stop);
                                                // Only a track that is playing forces the toggle on;
                                                // a paused track keeps whatever toggle state the
                                                // button already has.
                                                if (SceneDetails.soundManager.audioSource.isPlaying)
                                                {
                                                    ButtonActions.UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().SetButtonToToggledState();
                                                }
                                            }
                                            else
                                            {
                                                //activate only play and put it in the untoggled state
                                                ButtonActions.EnableButton(UIButton.PlayPause);
                                                // At time 0 there is nothing to stop, so only
                                                // PlayPause is offered.
                                                ButtonActions.DisableButton(UIButton.Stop);
                                            }
                                        }
                                        else
                                        {
                                            // A clip other than the main track is loaded, so only
                                            // PlayPause is offered and Stop stays off.
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.DisableButton(UIButton.Stop);
                                        }
                                    }
                                    else
                                    {
                                        ButtonActions.DisableButton(UIButton.Stop);
                                        if (SceneDetails.soundManager.audioSource.clip)
                                        {
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                        }
                                        else
                                        {
                                            ButtonActions.DisableButton(UIButton.PlayPause);
                                        }
                                        
                                    }
                                }
                                //the case for the listen and read module, when there is no main track per se
                                if (SceneDetails.soundManager.ListenAndReadLogic != null)
                                {
                                    // Checked independently of mainTrack, so for a listen-and-read
                                    // module this runs after the branch above. It enables
                                    // PlayPause and shows the progress bar whatever window was
                                    // left.
                                    ButtonActions.EnableButton(UIButton.PlayPause);
                                    audioProgressBar.SetActive(true);
                                    audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                                }
                            }
                            //the case for the story karaoke case
                            else if (SceneDetails.pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.StoryKaraoke)
                            {
                                // Reached only when there is no sound manager. The page's
                                // ModuleOfTask must then carry an IInteractiveModuleLogic
                                // component.
                                ButtonActions.EnableButton(UIButton.PlayPause);
                                ButtonActions.DisableButton(UIButton.Stop);
                            }
                            
                        }

                        

                        //check for captions
                        if (SceneDetails.moduleLinks)
                        {
                            // Whether the module links hold a captions image decides the Captions
                            // button and resets its info label from "Subtitles" back to "Listening
                            // Scripts".
                            if (SceneDetails.moduleLinks.captionsImage != null)
                            {
                                ButtonActions.EnableButton(UIButton.Captions);
                                InfoBubbleActions.RenameCaptionsInfo("Listening Scripts");
                            }
                            else
                            {
                                //we cant show any captions because we dont have the module to show them, so disable the captions button
                                ButtonActions.DisableButton(UIButton.Captions);
                            }
                        }
                        break;

                    // ShowMore blocks clicks to the module and hides the game canvas. Audio is
                    // touched only when arriving from a window other than Module or Captions.
                    case VisibleWindows.ShowMore:
                        if (!PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        

                        if (SceneDetails.GameCanvas)
                        {
                            SceneDetails.GameCanvas.enabled = false;
                        
                            //save bc we need it in 2 cases to do the same function
                            void handlingVisibilityWhenShowMoreIsShown_MainTrack()
                            {
                                // Changes buttons only when the main track is loaded and not
                                // playing, or when there is no main track. A playing main track,
                                // another clip or a missing sound manager leaves them unchanged.
                                if (SceneDetails.soundManager)
                                {
                                    //doublecheck
                                    if (SceneDetails.soundManager.mainTrack)
                                    {
                                        // Both conditions must hold; a playing main track keeps
                                        // its current button states.
                                        if ((SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack) && !SceneDetails.soundManager.audioSource.isPlaying)
                                        {
                                            if (SceneDetails.soundManager.audioSource.time > 0)
                                            {
                                                ButtonActions.EnableButton(UIButton.PlayPause);
                                                ButtonActions.EnableButton(UIButton.Stop);
                                            }
                                            else
                                            {
                                                ButtonActions.EnableButton(UIButton.PlayPause);
                                                ButtonActions.DisableButton(UIButton.Stop);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a main track there is nothing to play from the
                                        // transport buttons.
                                        ButtonActions.DisableButton(UIButton.PlayPause);
                                        ButtonActions.DisableButton(UIButton.Stop);
                                    }
                                }
                            }


                            // Module and Captions keep the module's audio running, so only buttons
                            // are refreshed. Any other window left, such as Video, WordList or
                            // Painting, first has its StopTheCurrentSACoroutine called and the
                            // progress bar shown again.
                            switch (_visibleWindow)
                            {
                                case VisibleWindows.Module:
                                case VisibleWindows.Captions:
                                    handlingVisibilityWhenShowMoreIsShown_MainTrack();
                                    break;

                                default:
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                            
                                    if (SceneDetails.soundManager.mainTrack)
                                    {
                                        audioProgressBar.SetActive(true);
                                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);

                                        // Same rule as on return to Module: a main track past 0 s
                                        // offers PlayPause and Stop, and at 0 s only PlayPause.
                                        if (SceneDetails.soundManager.audioSource.time > 0)
                                        {
                                            //also reactivate the play pause
                                            //but switch it off
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.EnableButton(UIButton.Stop);
                                            
                                        }
                                        else
                                        {
                                            //activate only play pause but make sure it is in the not toggled state
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.DisableButton(UIButton.Stop);
                                        }
                                

                                    }
                                    else //nomain track
                                    {
                                        ButtonActions.DisableButton(UIButton.PlayPause);
                                        ButtonActions.DisableButton(UIButton.Stop);
                                    }
                                    break;
                            }
                        }
                        break;

                    // WordList hides the canvas, progress bar and slider blocker and halts any
                    // playing audio. It then disables PlayPause and Stop on every path.
                    case VisibleWindows.WordList:
                        if (!PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        
                        
                        SceneDetails.GameCanvas.enabled = false;

                        

                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);

                        if (SceneDetails.soundManager)
                        {
                            // Only audio that is playing is touched; a paused or stopped source
                            // keeps its clip and position.
                            if (SceneDetails.soundManager.audioSource.isPlaying)
                            {
                                if (SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack)
                                {
                                    // For listen-and-read the last paragraph button decides the
                                    // action. If one was used, PlayASection is called with it
                                    // again; otherwise the main-track coroutine is stopped and
                                    // playback paused.
                                    if (SceneDetails.soundManager.ListenAndReadLogic != null)
                                    {
                                        //was interrupted in the middle of a section
                                        if (SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton != null)
                                        {
                                            //stop everything and restart the last section
                                            SceneDetails.soundManager.ListenAndReadLogic.PlayASection(SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                        }
                                        else //was just playing the audio
                                        {
                                            Debug.Log("1");
                                            SceneDetails.soundManager.StopTheMainTrackCoroutine();
                                            SceneDetails.soundManager.PauseMedia();
                                        }
                                    }
                                    else
                                    {
                                        // A main track outside listen-and-read stops the
                                        // StopTheCurrentSACoroutine coroutine rather than the
                                        // main-track coroutine, then pauses.
                                        Debug.Log("has main track and is not listen and read");
                                        SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                        SceneDetails.soundManager.PauseMedia();
                                    }
                                }
                                else
                                {
                                    // Any other playing clip is paused the same way.
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                    SceneDetails.soundManager.PauseMedia();
                                }
                            }
                        }
                        else if(SceneDetails.pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.StoryKaraoke)
                        {
                            SceneDetails.pageManager.ModuleOfTask.GetComponent<StoryKaraokeLogic>().StopAllTracks(true);
                        }

                        // Disabled after the audio handling, so whatever the audio branch did,
                        // both transport buttons end up off.
                        ButtonActions.DisableButton(UIButton.PlayPause);
                        ButtonActions.DisableButton(UIButton.Stop);
                        break;

                    // Handles audio like WordList but is lighter on the UI. The canvas is
                    // null-checked, the slider blocker is left as it is, and PlayPause and Stop
                    // are not disabled.
                    case VisibleWindows.WordSearch:
                        if (!PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        
                        Debug.Log("@@@@@Wordsearch@@@");

                        if (SceneDetails.GameCanvas)
                        {
                            SceneDetails.GameCanvas.enabled = false;
                        }
                        

                        // Only the bar is hidden here; its slider blocker keeps its previous
                        // state.
                        audioProgressBar.SetActive(false);

                        if (SceneDetails.soundManager)
                        {
                            if (SceneDetails.soundManager.audioSource.isPlaying)
                            {
                                if (SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack)
                                {
                                    if (SceneDetails.soundManager.ListenAndReadLogic != null)
                                    {
                                        //was interrupted in the middle of a section
                                        if (SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton != null)
                                        {
                                            //stop everything and restart the last section
                                            SceneDetails.soundManager.ListenAndReadLogic.PlayASection(SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                        }
                                        else //was just playing the audio
                                        {
                                            SceneDetails.soundManager.StopTheMainTrackCoroutine();
                                            SceneDetails.soundManager.PauseMedia();
                                        }
                                    }
                                    else
                                    {
                                        SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                        SceneDetails.soundManager.PauseMedia();
                                    }
                                }
                                else
                                {
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                    SceneDetails.soundManager.PauseMedia();
                                }
                            }
                        }
                        else if(SceneDetails.pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.StoryKaraoke)
                        {
                            SceneDetails.pageManager.ModuleOfTask.GetComponent<StoryKaraokeLogic>().StopAllTracks(true);
                        }
                        break;

                    // Like WordList, except that a playing clip other than the main track is
                    // stopped instead of paused. There is also no StoryKaraoke branch.
                    case VisibleWindows.GrammarReference:
                        if (!PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        

                        SceneDetails.GameCanvas.enabled = false;

                        

                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);

                        if (SceneDetails.soundManager)
                        {
                            if (SceneDetails.soundManager.audioSource.isPlaying) //make sure the painting or question icon can only be actinavated if the soundmanager is on
                            {
                                //we have the main track
                                if (SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack)
                                {
                                    if (SceneDetails.soundManager.ListenAndReadLogic != null)
                                    {
                                        //was interrupted in the middle of a section
                                        if (SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton != null)
                                        {
                                            //stop everything and restart the last section
                                            SceneDetails.soundManager.ListenAndReadLogic.PlayASection(SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                        }
                                        else //was just playing the audio
                                        {
                                            SceneDetails.soundManager.StopTheMainTrackCoroutine();
                                            SceneDetails.soundManager.PauseMedia();
                                        }
                                    }
                                    else
                                    {
                                        SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                        SceneDetails.soundManager.PauseMedia();
                                    }
                                }
                                else //the audio that is currently playing is not the main audio
                                {
                                    //the audio will play through the tag situation on resume
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                    // StopMedia here, where WordList and WordSearch use PauseMedia
                                    // for the same case.
                                    SceneDetails.soundManager.StopMedia();
                                }
                            }
                        }

                        // Both transport buttons end up disabled whatever the audio state was.
                        ButtonActions.DisableButton(UIButton.PlayPause);
                        ButtonActions.DisableButton(UIButton.Stop);
                        break;

                    // Video takes over playback. Module audio is stopped and rewound, the progress
                    // bar is hidden and reset, the video coroutine starts, and the captions and
                    // question buttons are set from the module's text assets.
                    case VisibleWindows.Video:
                        if (!PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        

                        //reset the size of the video
                        showVideoManager.ResizeVideoScreen();
                        // All audio shutdown sits inside this check, so without a game canvas
                        // module audio is left as it is.
                        if (SceneDetails.GameCanvas)
                        {
                            SceneDetails.GameCanvas.enabled = false;

                            // Unlike the other overlays, audio is stopped here whether or not it
                            // is playing.
                            if (SceneDetails.soundManager)
                            {
                                //did we use the last time a paragrpah button
                                if (SceneDetails.soundManager.ListenAndReadLogic != null)
                                {
                                    //was interrupted in the middle of a section
                                    if (SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton != null)
                                    {
                                        //stop everything and restart the last section
                                        SceneDetails.soundManager.ListenAndReadLogic.PlayASection(SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                    }
                                    else //was just playing the audio
                                    {
                                        SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                        SceneDetails.soundManager.StopMedia();
                                        // Rewinding to 0 means a later return to Module takes the
                                        // time == 0 branch there. That offers only PlayPause, with
                                        // Stop disabled.
                                        SceneDetails.soundManager.audioSource.time = 0;
                                    }
                                }
                                else
                                {
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                    SceneDetails.soundManager.StopMedia();
                                    SceneDetails.soundManager.audioSource.time = 0;
                                }
                            }
                            else if(SceneDetails.pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.StoryKaraoke)
                            {
                                // StoryKaraoke has no sound manager, so its own tracks are stopped
                                // instead.
                                SceneDetails.pageManager.ModuleOfTask.GetComponent<StoryKaraokeLogic>().StopAllTracks(true);
                            }
                        }

                        
                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);

                        //note that thsi button is always active
                        InfoBubbleActions.RenameCaptionsInfo("Subtitles");

                        // The hidden bar's slider is zeroed before the video starts.
                        audioProgressBar.GetComponent<AudioProgressBar>().slider.value = 0;
                        // PlayPause is shown toggled to match the video that
                        // StartTheVideoCoroutine starts below. Stop is enabled for the same
                        // playback.
                        ButtonActions.SetPlayPauseButtonToToggledState();
                        
                        
                        ButtonActions.EnableButton(UIButton.Stop);

                        // check for captions for the video and activate them if we dont ahve them
                        //if video tags are on turn on the questions too 
                        
                        showVideoManager.StartTheVideoCoroutine();
                        // Split on both CR and LF with empty entries removed, so "a\r\n\r\nb"
                        // yields ["a", "b"]. Blank lines vanish and each non-empty line becomes
                        // one entry passed to ExtractCaptions.
                        if (SceneDetails.moduleLinks.ReturnCaptions_TXT() != null)
                        {
                            // Alpha 1 makes the caption text visible from the start, matching the
                            // Captions button set toggled below.
                            showVideoManager.captions.alpha = 1f;
                            showVideoManager.ExtractCaptions(SceneDetails.moduleLinks.ReturnCaptions_TXT().text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                            ButtonActions.EnableInteraction(UIButton.Captions);
                            // Both the toggle's look and its stored toggled value are set, so the
                            // two agree.
                            ButtonActions.SetToToggledState(UIButton.Captions);
                            ButtonActions.SetIsToggledValue(UIButton.Captions, true);
                        }
                        //make the caption and question button immutable to input by the user
                        else
                        {
                            // Without a captions text asset the Captions button is turned off for
                            // the whole video.
                            ButtonActions.TurnOff(UIButton.Captions);
                        }
                        //if there are video prompts 
                        if (SceneDetails.moduleLinks.ReturnVideoQuestions_TXT() != null)
                        {
                            // While a video has question prompts, the GrammarReference button
                            // serves them. ActionsToDoWhenLeavingTheVideoWindow untoggles,
                            // disables and turns it off again.
                            ButtonActions.EnableInteraction(UIButton.GrammarReference);
                            ButtonActions.TurnOn(UIButton.GrammarReference);//it also puts it in the untoggle mode
                        }
                        break;

                    // Captions blocks the painting panel but keeps the game canvas enabled, unlike
                    // every other overlay case.
                    case VisibleWindows.Captions:
                        if (!PaintingPanelBlocker.activeInHierarchy)
                        {
                            PaintingPanelBlocker.SetActive(true);
                        }

                        if (SceneDetails.GameCanvas)
                        {
                            SceneDetails.GameCanvas.enabled = true;

                            //save bc we need it in 2 cases to do the same function
                            void handlingVisibilityWhenCaptionsAreShown_MainTrack()
                            {

                                // Without a sound manager the buttons are left untouched.
                                if (!SceneDetails.soundManager) return;
                                //doublecheck
                                if (SceneDetails.soundManager.mainTrack)
                                {
                                    // A loaded clip other than the main track leaves the buttons
                                    // as they are; only a stopped or paused main track changes
                                    // them.
                                    if (!(SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack)) {}
                                    else if (!SceneDetails.soundManager.audioSource.isPlaying)
                                    {
                                        if (SceneDetails.soundManager.audioSource.time > 0)
                                        {
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.EnableButton(UIButton.Stop);
                                        }
                                        else
                                        {
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.DisableButton(UIButton.Stop);
                                        }
                                    }
                                    else
                                    {
                                        Debug.Log("audio is playing  and it is the main track we do nothing");
                                    }
                                }
                                else
                                {
                                    ButtonActions.DisableButton(UIButton.PlayPause);
                                    ButtonActions.DisableButton(UIButton.Stop);
                                }


                            }

                            
                            // Arriving from Module or ShowMore keeps audio running and only
                            // refreshes buttons. Any other window left first has its
                            // StopTheCurrentSACoroutine called and the progress bar shown again.
                            switch (_visibleWindow)
                            {
                                case VisibleWindows.Module:
                                case VisibleWindows.ShowMore:
                                    handlingVisibilityWhenCaptionsAreShown_MainTrack();
                                    break;

                                default:
                                    //any activities that required state changers towards the audio pause or stop it
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                    
                                    if (SceneDetails.soundManager.mainTrack)
                                    {
                                        audioProgressBar.SetActive(true);
                                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);

                                        if (SceneDetails.soundManager.audioSource.time > 0)
                                        {
                                            //also reactivate the play pause
                                            //but switch it off
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.EnableButton(UIButton.Stop);
                                        }
                                        else
                                        {
                                            //activate only play pause but make sure it is in the not toggled state
                                            ButtonActions.EnableButton(UIButton.PlayPause);
                                            ButtonActions.DisableButton(UIButton.Stop);
                                        }
                                    }
                                    else //nomain track
                                    {
                                        ButtonActions.DisableButton(UIButton.PlayPause);
                                        ButtonActions.DisableButton(UIButton.Stop);
                                    }


                            break;
                            }
                        }
                        break;

                    // Painting leaves PaintingPanelBlocker and the game canvas as they are. It
                    // raises the UI panel blocker, restores draw mode, hides the progress bar,
                    // halts playing audio and disables PlayPause and Stop. A later return to
                    // Module shows the bar again because the window being left is Painting.
                    case VisibleWindows.Painting:
                        //block the UI panel

                        UIPanelBlocker.SetActive(true);

                        // Draw mode is restored on every entry into Painting, before the audio is
                        // halted.
                        whiteboardInteraction.RestorePanelsToDrawMode();
                
                        //pause the aduio button and stop the audio if any

                
                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);

                        if (SceneDetails.soundManager)
                        {
                            if (SceneDetails.soundManager.audioSource.isPlaying)
                            {
                                if (SceneDetails.soundManager.audioSource.clip == SceneDetails.soundManager.mainTrack)
                                {
                                    if (SceneDetails.soundManager.ListenAndReadLogic != null)
                                    {
                                        //was interrupted in the middle of a section
                                        if (SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton != null)
                                        {
                                            //stop everything and restart the last section
                                            SceneDetails.soundManager.ListenAndReadLogic.PlayASection(SceneDetails.soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                        }
                                        else //was just playing the audio
                                        {
                                            SceneDetails.soundManager.StopTheMainTrackCoroutine();
                                            SceneDetails.soundManager.PauseMedia();
                                        }
                                    }
                                    else
                                    {
                                        SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                        SceneDetails.soundManager.PauseMedia();
                                    }
                                }
                                else
                                {
                                    // As in GrammarReference, a playing clip other than the main
                                    // track is stopped here, not paused.
                                    SceneDetails.soundManager.StopTheCurrentSACoroutine();
                                    SceneDetails.soundManager.StopMedia();
                                }
                            }
                        }
                
                        // Disabled on every path, so nothing can play under the drawing panel.
                        ButtonActions.DisableButton(UIButton.PlayPause);
                        ButtonActions.DisableButton(UIButton.Stop);
                        break;
                }
            }

            // Written last so that every case above, and the Video cleanup, saw the previous
            // window.
            _visibleWindow = value;
        }
    }
    
    /// <summary>
    /// Called only by the VisibleWindow setter when the old window is Video, before the new
    /// window's case. It takes the GrammarReference button back from video questions and stops the
    /// video if it is still playing. It also restores the audio bar and PlayPause toggle, untoggles
    /// Captions, restores its label and enables it only when a captions image exists.
    /// </summary>
    private static void ActionsToDoWhenLeavingTheVideoWindow()
    {
        //the rest of the captions stuff can be managed on next open

        //taggos things
        ButtonActions.SilentlyUntoggle(UIButton.GrammarReference);
        // Untoggled, disabled and turned off in that order, undoing the TurnOn done on entering
        // Video.
        ButtonActions.DisableButton(UIButton.GrammarReference);
        ButtonActions.TurnOff(UIButton.GrammarReference);

        // Stops the video through avController only if it is still playing.
        if (showVideoManager.videoPlayer.isPlaying)
        {
            avController.StopPressed();
        }

        //make sure tags audio option are back to normal for the listen and read
        if(SceneDetails.soundManager)
        {
            // If there is a main track or a listen-and-read task, the progress bar hidden by Video
            // is shown again. PlayPause loses the toggled state set for the video.
            if (SceneDetails.soundManager.mainTrack != null || SceneDetails.DoWeHaveThisTypeOfTask(Modules.ListenAndRead))
            {
                audioProgressBar.SetActive(true);
                ButtonActions.UntogglePlayPauseButton();
            }
        }
        else
        {
            // Without a sound manager there is no module audio to control.
            ButtonActions.DisableButton(UIButton.PlayPause);
            ButtonActions.DisableButton(UIButton.Stop);
        }

        // Clears the toggled state that entering Video may have set on Captions.
        ButtonActions.SilentlyUntoggle(UIButton.Captions);

        // Entering Video renamed the label to "Subtitles", so it is set back here.
        InfoBubbleActions.RenameCaptionsInfo("Listening Scripts");

        if (SceneDetails.moduleLinks)
        {
            // The same captionsImage check as on return to Module decides whether Captions stays
            // usable.
            if (SceneDetails.moduleLinks.captionsImage)
            {
                ButtonActions.EnableButton(UIButton.Captions);
            }
            else
            {
                ButtonActions.DisableButton(UIButton.Captions);
            }
        }
    }
}
