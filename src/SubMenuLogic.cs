/*
 * Module logic for a sub-menu screen; every interface member does nothing or returns a fixed
 * value, so checking, show-all and action registration have no effect.
 */
using UnityEngine;

public class SubMenuLogic : MonoBehaviour, IInteractiveModuleLogic {
    /// <summary>
    /// Hidden from the Inspector; nothing shown here sets it beyond its default of 0.
    /// </summary>
    [HideInInspector] public int TabIndex = 0;

    public bool Check(bool isCheckPressed) { return false; }

    public void PauseMedia() { }

    public void PlayMedia() { }

    public void ReInstatePlayerSelections() { }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public void ShowAll(bool isShowAllPressed)
    {
    }

    public void TasksToStopWhenSceneUnloads() { }

    public Modules ReturnModuleType()
    {
        return Modules.SubMenu;
    }

    public void SecondarySoundWantsMainTrackToPause() { }

    public void PassGameMaster(GameMaster gameMaster) { }

    #region Events & Actions
    public void RegisterAnAction(int index, System.Action action)
    {
    }

    public void HideThisTask()
    {
    }
    #endregion
}
