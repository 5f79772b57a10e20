/*
 * Adapts a list of cross-off components to the module interface. Check always reports success and
 * ShouldCheckReActivate always returns false. Show-all and the restore of player selections are
 * passed on to each component. Other scripts can register callbacks by index, and pause requests
 * go to the game master supplied by PassGameMaster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrossOffLogic : MonoBehaviour, IInteractiveModuleLogic
{
    public List<CrossOffComponent> CrossOffComponents = new List<CrossOffComponent>();
    public GameMaster gameMaster;
    IEnumerator PlayingAudioCoroutine;

    public System.Action ShowAllSubscription;
    public System.Action HideAllSubscription;
    public System.Action MassChecklSubscription;
    public System.Action MassUncheckSubscription;

    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
    }

    public bool Check(bool isCheckPressed)
    {
        return true;
    }
    
    public void ReInstatePlayerSelections()
    {
        // Restoring player selections means each component hides the items the player did not
        // select.
        for (int i = 0; i < CrossOffComponents.Count; i++)
        {
            CrossOffComponents[i].HideIfWasNotSelected();
        }
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    /// <summary>
    /// The pressed flag is not read, so every call shows all.
    /// </summary>
    public void ShowAll(bool isShowAllPressed)
    {
        for (int i = 0; i < CrossOffComponents.Count; i++)
        {
            CrossOffComponents[i].ShowAll();
        }
    }

    public void TasksToStopWhenSceneUnloads()
    {

    }

    public Modules ReturnModuleType()
    {
        return Modules.CrossOff;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
        gameMaster.PauseButtonPressed();
    }

    /// <summary>
    /// Index 0 is mass check, 1 mass uncheck, 2 show-all and 3 hide-all; any other index is
    /// ignored. The += adds a duplicate each time the same action is registered.
    /// </summary>
    public void RegisterAnAction(int index, System.Action action)
    {
        switch (index)
        {
            case 0:
                MassChecklSubscription += action;
                break;

            case 1:
                MassUncheckSubscription += action;
                break;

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

    public void HideThisTask()
    {
    }
}
