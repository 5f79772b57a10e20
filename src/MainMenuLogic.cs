/*
 * Fills the module-logic interface for the main menu with members that do nothing or return fixed
 * values, so checking, show-all and action registration have no effect here. Its only real work is
 * setting the scene environment when Unity calls Start.
 */
using UnityEngine;

public class MainMenuLogic : MonoBehaviour, IInteractiveModuleLogic {
	public int LastCanvasOpenend = -1;
	// Use this for initialization
	public void Start () {
        // Runs once, when Unity starts this component, before its first frame update.
        SceneDetails.Enviroment = Enviroment.Coursebook;
    }

    public bool Check(bool isCheckPressed) { return false; }

    public void ReInstatePlayerSelections() { }

    public Modules ReturnModuleType()
    {
        return Modules.MainMenu;
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public void ShowAll(bool isShowAllPressed) { }

    public void TasksToStopWhenSceneUnloads() { }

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
