/*
 * Sends play, pause and stop requests to whichever player is active. The video manager handles
 * them when the visible window is Video. Otherwise the scene's sound manager handles them, and if
 * there is none, the StoryKaraoke module's track logic does. Each request also drives the audio
 * progress bar and the Stop and PlayPause buttons, which it reaches through the statically
 * imported UIButtons array indexed by the UIButton enum. StopPressed only disables Stop, while
 * StopButtonPressed puts both buttons back to their ready look before stopping.
 */
using UnityEngine;
using UnityEngine.UI;
using static ButtonActions;

public class AVController : MonoBehaviour
{
    public ShowVideoManager showVideoManager;
    public AudioProgressBar audioProgressBar;


    PopUpCanvasesController popUpCanvasesController;
    void Awake()
    {
        popUpCanvasesController = GetComponent<PopUpCanvasesController>();
    }



    /// <summary>
    /// First makes the PlayPause button clickable and untoggled again when a main track exists.
    /// Then it disables Stop and stops the active player. The sound manager is checked before the
    /// StoryKaraoke task here.
    /// </summary>
    public void StopPressed()
    {
        // mainTrack is read only after soundManager is known to be present.
        if (SceneDetails.soundManager && SceneDetails.soundManager.mainTrack)
        {
            // With a main track loaded and Captions or AVSocket showing, the PlayPause button becomes
            // clickable again and is untoggled.
            if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Captions || VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module)
            {
                UIButtons[(int)UIButton.PlayPause].GetComponent<RawImage>().raycastTarget = true;
                UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIAVButton>().SillentyUntoggle();
            }
        }
        DisableButton(UIButton.Stop);
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            showVideoManager.StopVideo();
            // Resetting the caption index to 0 makes captions start again from the first entry on
            // the next play.
            showVideoManager.captionIndex = 0;
            EnableButton(UIButton.PlayPause);

        }
        else
        {
            // The progress bar is stopped before the media, whichever audio source is present.
            audioProgressBar.GetComponent<AudioProgressBar>().StopAudioBar();
            if (SceneDetails.soundManager)
            {
                SceneDetails.soundManager.StopMedia();
            }
            else if (SceneDetails.DoWeHaveThisTypeOfTask(Modules.StoryKaraoke))
            {
                SceneDetails.pageManager.ModuleOfTask.GetComponent<StoryKaraokeLogic>().StopAllTracks(true);
            }
        }

    }

    /// <summary>
    /// Stop is enabled before any player starts. The order of checks is video, then sound manager,
    /// then StoryKaraoke. If none match, only the Stop button changes.
    /// </summary>
    public void PlayButtonPressed()
    {
        EnableButton(UIButton.Stop);
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            showVideoManager.PlayVideo();
        }
        else if (SceneDetails.soundManager)
        {
            SceneDetails.soundManager.PlayMedia();
            // The progress bar is started only for the sound manager. The karaoke branch leaves it
            // alone.
            audioProgressBar.GetComponent<AudioProgressBar>().StartAudioBar();
        }
        else if (SceneDetails.DoWeHaveThisTypeOfTask(Modules.StoryKaraoke))
        {
            SceneDetails.pageManager.ModuleOfTask.GetComponent<StoryKaraokeLogic>().PlayAllTracks();
        }
    }

    /// <summary>
    /// The last branch runs whenever neither video nor a sound manager is present. It finds
    /// StoryKaraokeLogic by searching the scene rather than through the page manager, and it also
    /// pauses the progress bar.
    /// </summary>
    public void PauseButtonPressed()
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            showVideoManager.PauseVideo();
        }
        else if (SceneDetails.soundManager)
        {
            SceneDetails.soundManager.PauseMedia();
            audioProgressBar.GetComponent<AudioProgressBar>().PauseAudioBar();
        }
        else
        {
            FindFirstObjectByType<StoryKaraokeLogic>().PauseAllTracks();
            audioProgressBar.GetComponent<AudioProgressBar>().PauseAudioBar();
        }
    }

    /// <summary>
    /// Both buttons are reset before the media stops. Here the StoryKaraoke task is checked before
    /// the sound manager, which is the reverse of the order in StopPressed.
    /// </summary>
    public void StopButtonPressed()
    {
        UIButtons[(int)UIButton.Stop].GetComponent<MyUIStopButton>().TurnOffButton();
        UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().SetByCodeToPlayState();
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video)
        {
            showVideoManager.StopVideo();
            showVideoManager.captionIndex = 0;
        }
        else if (SceneDetails.DoWeHaveThisTypeOfTask(Modules.StoryKaraoke))
        {
            SceneDetails.pageManager.ModuleOfTask.GetComponent<StoryKaraokeLogic>().StopAllTracks(true);
            audioProgressBar.GetComponent<AudioProgressBar>().StopAudioBar();
        }
        else
        {
            SceneDetails.soundManager.StopMedia();
            audioProgressBar.StopAudioBar();
        }



    }

    /// <summary>
    /// Turns the bar off entirely, which is a different call from the StopAudioBar used when
    /// stopping.
    /// </summary>
    public void ResetAudioBar()
    {
        audioProgressBar.GetComponent<AudioProgressBar>().TurnOffAudioBar();

    }

    /// <summary>
    /// Performs the same button reset as the start of StopButtonPressed without touching any media.
    /// </summary>
    internal void PlayPauseButtonSetToReady()
    {
        UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().SetByCodeToPlayState();
        UIButtons[(int)UIButton.Stop].GetComponent<MyUIStopButton>().TurnOffButton();
    }
}
