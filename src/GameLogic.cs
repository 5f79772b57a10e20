/*
 * Implements IInteractiveModuleLogic for the Blank module type with almost no behaviour of its
 * own: Check always succeeds, no AudioSource is returned, and most calls are empty.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour, IInteractiveModuleLogic
{
    GameMaster gameMaster;

    #region Interface Calls
    public bool Check(bool isCheckPressed)
    {
        return true;
    }

    public void ReInstatePlayerSelections()
    {
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public void ShowAll(bool isShowAllPressed)
    {
    }

    public void PassGameMaster(GameMaster theGameMaster)
    {
        this.gameMaster = theGameMaster;
    }

    public AudioSource ReturnModuleAudioSource()
    {
        return null;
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
        // Depends on PassGameMaster having run first, since gameMaster is null until then.
        gameMaster.PauseButtonPressed();
    }

    public void StopSoundCoroutines()
    {
    }
    #endregion
    public void HideThisTask()
    {
    }
}
