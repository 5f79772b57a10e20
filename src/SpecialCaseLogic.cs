/*
 * Module logic for special-case screens; the interface members do nothing or return fixed values,
 * and only Start acts, disabling the GoUp button unless isGoUpAvailable is set.
 */
using System.Collections;
using UnityEngine;

public class SpecialCaseLogic : MonoBehaviour, IInteractiveModuleLogic {

    public bool isGoUpAvailable = false;
    private GameMaster gameMaster;

    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
    }

    /// <summary>
    /// Unity runs this Start as a coroutine: it waits one frame and then 0.3 seconds, so the button
    /// change lands after the first frame.
    /// </summary>
    public IEnumerator Start()
    {
        yield return null;
        yield return new WaitForSeconds(0.3f);
        if (!isGoUpAvailable)
        {
            ButtonActions.DisableButton(UIButton.GoUp);
        }
    }
    public bool hasShowAll() { return false; }

	public void ReInstatePlayerSelections() { }

	public bool ShouldCheckReActivate()
	{
		return false;
	}

	public void ShowAll(bool isShowAllPressed) { }

	public void TasksToStopWhenSceneUnloads() { }

	public Modules ReturnModuleType()
	{
		return Modules.SpecialCase;
	}

    public void SecondarySoundWantsMainTrackToPause() { }

    public bool Check(bool isCheckPressed) { return false; }

    #region Events & Actions
    public void HideThisTask()
    {
    }
    #endregion
}
