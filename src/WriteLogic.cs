/*
 * Module logic for write tasks with nothing to grade, so Check always returns true. ShowAll
 * reveals every WriteComponent's answers and then notifies show-all subscribers.
 * ReInstatePlayerSelections hides the answers the player did not open and then notifies hide-all
 * subscribers, who are added through RegisterAnAction.
 */
using UnityEngine;

public class WriteLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks {
    public GameMaster gameMaster;
    public WriteComponent[] writeComponents;
    public System.Action ShowAllSubscription;
    public System.Action HideAllSubscription;
    public void PassGameMaster(GameMaster theGameMaster) {
        gameMaster = theGameMaster;
    }

    public bool Check(bool isCheckPressed) {
        // nothing to check!
        return true;
    }

    public void ReInstatePlayerSelections() {
        for (int i = 0; i < writeComponents.Length; i++) {
            writeComponents[i].HideIfWasNotSelected();
        }

        // The null test skips the call when nothing has subscribed, since invoking a null delegate
        // throws.
        if (HideAllSubscription != null) {
            HideAllSubscription();
        }
    }



    public bool ShouldCheckReActivate() {
        return false;
    }

    public void ShowAll(bool isShowAllPressed) {

        for (int i = 0; i < writeComponents.Length; i++) {
            writeComponents[i].Show();
        }

        if (ShowAllSubscription != null) {
            ShowAllSubscription();
        }
    }

    public void TasksToStopWhenSceneUnloads() {
        // nothing
    }





    public Modules ReturnModuleType() {
        return Modules.Write;
    }

    public void SecondarySoundWantsMainTrackToPause() {
        // there are no sounds connected to this module, so this wont happen
    }

    /// <summary>
    /// Only index 2 (show all) and index 3 (hide all) are kept, matching TickLogic's numbering;
    /// other actions are dropped.
    /// </summary>
    public void RegisterAnAction(int index, System.Action action) {
        switch (index) {
            case 2:
                ShowAllSubscription += action;
                break;
            case 3:
                HideAllSubscription += action;
                break;
            default:
                break;
        }
    }

    public void TaskCompleted() {

    }

    public void GetResultFromSecondaryCheck(bool secondaryCheck) {
    }

    public void HideThisTask() {

    }
}
