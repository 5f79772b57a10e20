/*
 * Implements the module interface for a page with no interactive exercise. Check always reports
 * success, the media getters return null and most hooks do nothing. Its only real work is to hide
 * the navigation bar, if toolbars are switched off, once the game master is passed in, and to
 * forward pause requests to that game master.
 */
using UnityEngine;
using UnityEngine.Video;

public class BlankLogic : MonoBehaviour, IInteractiveModuleLogic
{
    [HideInInspector]
    public int EditorID;
    GameMaster gameMaster;
    public bool ShowToolbars = true;

    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
        // The flag is only ever set to true here, never back to false, so with toolbars on it
        // keeps whatever value the controller already held.
        if (ShowToolbars == false)
        {
            gameMaster.GetComponent<ButtonsSetUpController>().forceThetaskToHideTheNavigationbar = true;
        }
    }

    public bool Check(bool isCheckPressed)
    {
        return true;
    }

    public void PauseMedia()
    {
    }

    public void ReInstatePlayerSelections()
    {
    }

    public AudioSource ReturnModuleAudioSource()
    {
        return null;
    }

    public VideoClip ReturnModuleVideo()
    {
        return null;
    }

    public VideoPlayer ReturnModuleVideoPlayer()
    {
        return null;
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public void ShowAll(bool isShowAllPressed)
    {
    }

    public void TasksToStopWhenSceneUnloads()
    {
    }

    public Modules ReturnModuleType()
    {
        return Modules.Blank;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
        // PassGameMaster must have run first, or gameMaster is still null.
        gameMaster.PauseButtonPressed();
    }

    public void RegisterAnAction(int index, System.Action action)
    {
    }

    public void HideThisTask()
    {
    }
}
