/*
 * Runs the story module for GameMaster through IInteractiveModuleLogic. PlayAll_coroutine plays
 * each frame's clip in order on this object's AudioSource and advances SceneFrameMovement after
 * each clip ends. Pause, resume, stop and the arrow buttons all act through the single
 * playAllCoroutine handle. A non-null handle means play-all is running or paused, and MoveOne uses
 * that to choose between restarting play-all and stepping in solo mode. Start must run first,
 * because it builds the frame delay and passes the transition duration to SceneFrameMovement.
 */
using HelperFunctions;
using System.Collections;
using UnityEngine;


public class StoryKaraokeLogic : MonoBehaviour, IInteractiveModuleLogic
{
    GameMaster master;

    /// <summary>
    /// Built in Start as the transition time plus the audio lead-in, which is 1.5 + 0.5 = 2 s with
    /// the defaults.
    /// </summary>
    WaitForSeconds DelayBetweenFrameSeconds;
    public float TransitionBetweenFramesDuration = 1.5f;

    public float TimeToStartAudioAfterFrameTransition = 0.5f;
  
    /// <summary>
    /// Set by MoveOne so that a restarted play-all waits one full frame delay before its first
    /// clip.
    /// </summary>
    bool extraTimeDelay;
 
    AudioSource audioSource;

    public SceneFrameMovement sceneFrameMovement;

    public Sprite play;
    public Sprite stop;

    /// <summary>
    /// wasPaused and pausedTime are written by PauseAllTracks and used up by the next play-all,
    /// which resumes the clip at pausedTime.
    /// </summary>
    public bool wasPaused = false;

    public float pausedTime = 0f;

    /// <summary>
    /// This holds the play button of the frame currently being played by play-all.
    /// </summary>
    public PlayImageSound button; // made it a globalas we go into the main scene when we use teh arrows, and it is no longer held by the
    //locak scope function, so now we save it

    //this is the play all coroutine - managed by the Story mason


    public IEnumerator playAllCoroutine;
    public void Start()
    {
        // The WaitForSeconds is created once here and reused at every frame step.
        DelayBetweenFrameSeconds = new WaitForSeconds(TransitionBetweenFramesDuration + TimeToStartAudioAfterFrameTransition);
        sceneFrameMovement.transitionBetweenFramesDuration = TransitionBetweenFramesDuration;
        audioSource = this.GetComponent<AudioSource>();

        // OpenEye runs 0.5 s after Start.
        Invoke(nameof(OpenEye), 0.5f);
    }

    public void OpenEye()
    {
        ButtonActions.SilentlyToggle(UIButton.ShowAll); //intersting detail - this is what caues the buttosn on the arrows in tyellow ( before each touch)
    }



    public bool Check(bool isCheckPressed)
    {
        // There is no answer to check, so this always reports success.
        return true;
    }

    public void PassGameMaster(GameMaster gameMaster)
    {

        master = gameMaster;


        Invoke(nameof(DisableWhiteboardToggleButton), 0.3f);

    }

    private void DisableWhiteboardToggleButton()
    {
        Debug.Log("we used to disable here the WhiteboardToggleButton");
    }


    public void ReInstatePlayerSelections()
    {
        for (int i = 0; i < sceneFrameMovement.filmFrameDetails.Length; i++)
        {
            for (int j = 0; j < sceneFrameMovement.filmFrameDetails[i].SpeachBubbles.Length; j++)
            {
                // Every speech bubble must carry ShowAndHide.
                sceneFrameMovement.filmFrameDetails[i].SpeachBubbles[j].GetComponent<ShowAndHide>().Hide();

            }

        }
    }

    public Modules ReturnModuleType()
    {
        return Modules.StoryKaraoke; 
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
    }

    public bool ShouldCheckReActivate()
    {
        return false; //there is no mode of play
    }

    public void ShowAll(bool isShowAllPressed) //shared with the slide expresso
    {
        for (int i = 0; i < sceneFrameMovement.filmFrameDetails.Length; i++)
        {
            for (int j = 0; j < sceneFrameMovement.filmFrameDetails[i].SpeachBubbles.Length; j++)
            {
                sceneFrameMovement.filmFrameDetails[i].SpeachBubbles[j].GetComponent<ShowAndHide>().Show();

            }

        
                
        }
    }

    public void StartCelebration()
    {
    }

    public void TasksToStopWhenSceneUnloads()
    {
        return;
    }

    public void PauseAllTracks()
    {
        // The handle is stopped below but not cleared, so MoveOne still sees play-all as active
        // and PlayAllTracks resumes from this frame.
        wasPaused = true;
        pausedTime = audioSource.time;
        audioSource.Stop();

        if (playAllCoroutine != null)
        {
            StopCoroutine(playAllCoroutine);
        }

      
        bool breakall = false;
        for (int i = 0; i < sceneFrameMovement.filmFrameDetails.Length; i++)
        {
            // Every maker of a frame gets PauseText. The outer loop ends after the first frame
            // where any maker returns true.
            for (int j = 0; j < sceneFrameMovement.filmFrameDetails[i].SinglePlayButton.GetComponent<BeginColoringTextOnclick>().coloredTextMakers.Length; j++)
            {
                Debug.Log(i.ToString() + " " + j.ToString());

                    if (sceneFrameMovement.filmFrameDetails[i].SinglePlayButton.GetComponent<BeginColoringTextOnclick>().coloredTextMakers[j].PauseText())
                    {
                        breakall = true;
                    }
                
            }
     
            if(breakall)
            {
                break;
            }


        }




    }


    public void PlayAllTracks()
    {

        // Any earlier run is stopped first, so only one play-all coroutine runs at a time.
        if (playAllCoroutine != null)
        {
            StopCoroutine(playAllCoroutine);
        }

        // goToStart is true, but when wasPaused is set the coroutine skips the jump to frame 0 and
        // resumes where it stopped.
        playAllCoroutine = PlayAll_coroutine(true);
        StartCoroutine(playAllCoroutine);
    }

    public void StopAllTracks(bool backToStart)
    {


        audioSource.Stop();
        wasPaused = false;
        // Clearing the pause state here keeps a later play-all from resuming an old position.
        pausedTime = 0; //needed here, because we need it in teh middle of a play to stop the first one

        if (playAllCoroutine != null)
        {
            StopCoroutine(playAllCoroutine);
            playAllCoroutine = null;
        }

        if (backToStart)
        {
            // BackToTheStart colours frame 0 without its button, so the next lines show it.
            sceneFrameMovement.BackToTheStart(0.5f);

            if (sceneFrameMovement.filmFrameDetails[0].SinglePlayButton )
            {
                sceneFrameMovement.filmFrameDetails[0].SinglePlayButton.gameObject.SetActive(true);
            }
        }
    }

    

    private IEnumerator PlayAll_coroutine(bool goToStart)
    {
        if (extraTimeDelay)
        {
            // Only the first pass after MoveOne waits here, and the flag is cleared straight away.
            yield return DelayBetweenFrameSeconds;
            extraTimeDelay = false;
        }

        yield return null; //need to delay, i will not y exit the parent one to make sure there are no strange pauses

        // & binds tighter than &&, so BackToTheStart is only called on a fresh start that is not a
        // resume. The 1.45 s wait only happens when it actually moved.
        if (!wasPaused & goToStart && sceneFrameMovement.BackToTheStart(0.5f))
        {
            yield return new WaitForSeconds(1.45f);

        }

        // The solo button is hidden for the whole run.
        if(sceneFrameMovement.filmFrameDetails[sceneFrameMovement.position].SinglePlayButton)
        {
            sceneFrameMovement.filmFrameDetails[sceneFrameMovement.position].SinglePlayButton.gameObject.SetActive(false);
        }
       
        // Playback starts from the current frame, so a resume or an arrow restart carries on from
        // there.
        for (int i = sceneFrameMovement.position; i < sceneFrameMovement.filmFrameDetails.Length; i++)
        {
          

           
            button = sceneFrameMovement.filmFrameDetails[i].SinglePlayButton;

            
            if (button)
            {
                audioSource.clip = button.audioClip;

                // This receives wasPaused before it is cleared, so the text colouring can resume
                // along with the audio.
                button.GetComponent<BeginColoringTextOnclick>().BeginColoring(wasPaused);

            if (wasPaused)
                {
                   audioSource.time = pausedTime;
                    wasPaused = false;
                    pausedTime = 0;
                }
                else
                {
                    audioSource.time = 0;
                }
                
                // One frame passes between setting the clip and time and calling Play.
                yield return null;

                audioSource.Play();

                // The first loop waits for playback to be reported, and the second waits for the
                // clip to end.
                while (!audioSource.isPlaying)
                {
                    yield return null;
                }

                while (audioSource.isPlaying)
                {
                    yield return null;
                }

                // On the last frame this step is out of range, so position stays where it is and
                // only the arrows update.
                sceneFrameMovement.MoveTheFrame(1,false);

                    yield return DelayBetweenFrameSeconds;
            }
            else
            {
                
                // A frame without a play button gets a short pause, a step and a wait of 1.45 s
                // instead of audio.
                yield return new WaitForSeconds(0.45f);

                sceneFrameMovement.MoveTheFrame(1, false);
  
                 yield return new WaitForSeconds(1.45f);

            }
        }
        


        // After the last frame the strip returns to frame 0 over 1 s, and the coroutine waits for
        // that transition.
        sceneFrameMovement.BackToTheStart(1f);

        yield return new WaitForSeconds(1f);

        //the arrows auautomatically force the off status to the buttosn, nowthsi is the only way to turn them off
        ButtonActions.UntogglePlayPauseButton();
        ButtonActions.TurnOff(UIButton.Stop);



        if (sceneFrameMovement.filmFrameDetails[0].SinglePlayButton)
        {
            sceneFrameMovement.filmFrameDetails[0].SinglePlayButton.gameObject.SetActive(true);
        }


        // Clearing the handle puts MoveOne back in solo mode.
        playAllCoroutine = null;
    }

    //next and previous buttons
    public void MoveOne(int value)
    {
        // Play-all is running or paused. The current run is stopped, the frame is moved, and
        // play-all restarts from the new frame without going back to the start.
        if (playAllCoroutine != null)
        {
            if(wasPaused)
            {
                // When paused, the play/pause button is toggled silently before the restart.
                ButtonActions.SilentlyToggle(UIButton.PlayPause);
            }
            StopAllTracks(false);
            sceneFrameMovement.MoveTheFrame(value,false);

            playAllCoroutine = PlayAll_coroutine(false);
            extraTimeDelay = true; //so the delay does not overlap with the time fromteh one before the frame movement


            StartCoroutine(playAllCoroutine);


        }
        else
        {
            // Solo mode: when this source is playing, the frame's own playback is stopped before
            // moving.
            if (audioSource.isPlaying)
            {
                sceneFrameMovement.StopPlayingSoloFrame();
            }
            // Passing true shows the new frame's solo button.
            sceneFrameMovement.MoveTheFrame(value, true);

        }

    }

    public void HideThisTask()
    {
    }
}
