/*
 * Coordinates every circle component on a page as one interactive module for the game master. Slot
 * clicks trigger a full recount of active groups (those with picks) and checked groups (those with
 * their solo check on). That recount sets the toolbar check button to off, on, or silently
 * toggled. Solo check presses change the checked count one step at a time, while Check grades or
 * ungrades every active group at once. When all active groups are checked and every group is
 * correct, the page's optional follow-up step starts. Other scripts can hook into mass check, mass
 * uncheck, show-all and hide-all through RegisterAnAction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleLogic : MonoBehaviour, IInteractiveModuleLogic
{
    public GameMaster gameMaster;

    /// <summary>
    /// These count groups, not slots: groups with at least one pick, and, among those, groups whose
    /// solo check is on.
    /// </summary>
    public int NumberOfSlotsActive;
    public int NumberOfSlotsChecked;

    public CircleComponent[] circleComponents;

    public int gapValue;

    public System.Action ShowAllSubscription;
    public System.Action HideAllSubscription;
    public System.Action MassCheckSubscription;
    public System.Action MassUncheckSubscription;

    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
    }

    /// <summary>
    /// Only the page manager's current task module clears and enables its slots at startup. Other
    /// instances keep their editor colours and raycast settings.
    /// </summary>
    public void Awake()
    {
        if(SceneDetails.pageManager != null)
        {
            if (this.gameObject == SceneDetails.pageManager.ModuleOfTask.gameObject)
            {
                for (int i = 0; i < circleComponents.Length; i++)
                {
                    for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
                    {
                        for (int h = 0; h < circleComponents[i].CircleGroups[j].Slots.Count; h++)
                        {
                            circleComponents[i].CircleGroups[j].Slots[h].GetComponent<Image>().raycastTarget = true;
                            circleComponents[i].CircleGroups[j].Slots[h].GetComponent<Image>().color = Color.clear;
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Both counts are rebuilt from scratch on every slot click. Example: three groups with picks,
    /// two of them solo-checked, turns the check button on but untoggled. With all three checked,
    /// it is turned on and toggled.
    /// </summary>
    public void SlotInteraction()
    {
        NumberOfSlotsActive = 0;
        NumberOfSlotsChecked = 0;
        for (int i = 0; i < circleComponents.Length; i++)
        {
            for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
            {
                if (circleComponents[i].CircleGroups[j].numberOfClickedSlots > 0)
                {
                    NumberOfSlotsActive++;
                    if (circleComponents[i].CircleGroups[j].soloCheckButton.isSelected)
                    {
                        NumberOfSlotsChecked++;
                    }
                }
            }
        }

        if (NumberOfSlotsActive > 0)
        {
            ButtonActions.TurnOn(UIButton.Check);
            if (NumberOfSlotsChecked == NumberOfSlotsActive)
            {
                ButtonActions.SilentlyToggle(UIButton.Check);

            }
            else
            {
                ButtonActions.SilentlyUntoggle(UIButton.Check);
            }
        }
        else
        {
            ButtonActions.TurnOff(UIButton.Check);
        }
    }

    /// <summary>
    /// Adjusts the checked count from the value the last recount left. Reaching parity silently
    /// toggles the toolbar button and tries the follow-up step.
    /// </summary>
    public void SoloCheckButtonInteraction(bool isSelected)
    {
        if (isSelected)
        {
            NumberOfSlotsChecked++;
            if (NumberOfSlotsChecked == NumberOfSlotsActive)
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
                CheckIfAllComponentsAreCorrect();
            }
        }
        else
        {
            NumberOfSlotsChecked--;
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }
    }

    /// <summary>
    /// Returns true only when checking and every active group is correct. Unchecking, or any wrong
    /// group, returns false.
    /// </summary>
    public bool Check(bool checkToggled)
    {
        int numberOfIncorrectResponces = 0;

        if (checkToggled)
        {
            for (int i = 0; i < circleComponents.Length; i++)
            {
                for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
                {
                    // Groups with no picks are neither graded nor marked, and their solo buttons
                    // stay as they are.
                    if (circleComponents[i].CircleGroups[j].numberOfClickedSlots > 0)
                    {
                        if (!circleComponents[i].CircleGroups[j].Check())
                        {
                            numberOfIncorrectResponces++;
                        }
                        circleComponents[i].CircleGroups[j].soloCheckButton.isSelected = true;
                    }
                }
            }

            // Every active group is now checked, which is the condition
            // CheckIfAllComponentsAreCorrect tests.
            NumberOfSlotsChecked = NumberOfSlotsActive;

            if (MassCheckSubscription != null)
            {
                MassCheckSubscription();
            }

            if (numberOfIncorrectResponces == 0)
            {
                // All given answers correct: start the follow-up step once every group is answered, if the page has one.
                CheckIfAllComponentsAreCorrect();
                return true;
            }
        }
        else
        {
            print("untoggled");
            for (int i = 0; i < circleComponents.Length; i++)
            {
                for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
                {
                    if (circleComponents[i].CircleGroups[j].numberOfClickedSlots > 0)
                    {
                        circleComponents[i].CircleGroups[j].soloCheckButton.isSelected = false;
                        circleComponents[i].CircleGroups[j].UnCheck();
                    }
                }
            }

            NumberOfSlotsChecked = 0;
            // The return value is not used here.
            ShouldCheckReActivate();


            if (MassUncheckSubscription != null)
            {
                MassUncheckSubscription();
            }
        }

        return false;
    }

    /// <summary>
    /// Pressing show-all reveals the answer key in every group, locks all slots and disables each
    /// group's check button. A false argument does nothing.
    /// </summary>
    public void ShowAll(bool showAllPressed)
    {
        if (showAllPressed)
        {
            for (int i = 0; i < circleComponents.Length; i++)
            {
                circleComponents[i].MassShowCorrectOnly();
                circleComponents[i].DissableAllSlots();
                for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
                {
                    circleComponents[i].CircleGroups[j].soloCheckButton.DisableSmallButton();
                }
            }

            if(ShowAllSubscription != null)
            {
                ShowAllSubscription();
            }
        }
    }

    /// <summary>
    /// Leaves show-all. Each component restores its graded or blue states and re-enables slots,
    /// though EnableSlots skips slots in solo-checked groups. The check button is then switched if
    /// any group has picks.
    /// </summary>
    public void ReInstatePlayerSelections()
    {
        for (int i = 0; i < circleComponents.Length; i++)
        {
            circleComponents[i].ShowAllUnchecked();
            circleComponents[i].EnableAllSlots();
        }

        for (int i = 0; i < circleComponents.Length; i++)
        {
            for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
            {
                if (circleComponents[i].CircleGroups[j].numberOfClickedSlots > 0)
                {
                    // Both loops end here, so the button switches only once.
                    gameMaster.SwitchButtonState(UIButton.Check);
                    i = circleComponents.Length;
                    break;
                }
            }
        }

        if (HideAllSubscription != null)
        {
            HideAllSubscription();
        }
    }

    /// <summary>
    /// Returns true as soon as any group in any component has a pick.
    /// </summary>
    public bool ShouldCheckReActivate()
    {
        for (int i = 0; i < circleComponents.Length; i++)
        {
            for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
            {
                if (circleComponents[i].CircleGroups[j].numberOfClickedSlots > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void TasksToStopWhenSceneUnloads()
    {
    }

    public Modules ReturnModuleType()
    {
        return Modules.Circle;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
        gameMaster.PauseButtonPressed();
    }

    /// <summary>
    /// Index 0 is mass check, 1 mass uncheck, 2 show-all and 3 hide-all; any other index is
    /// ignored. Actions are added with +=, so registering the same action twice runs it twice.
    /// </summary>
    public void RegisterAnAction(int index, System.Action action)
    {
        switch (index)
        {
            case 0:
                MassCheckSubscription += action;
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

    /// <summary>
    /// The follow-up component is optional. Without it on this object, nothing happens.
    /// </summary>
    void TriggerSecondPart()
    {
        TriggerSecondPartOfExersice secondPart = GetComponent<TriggerSecondPartOfExersice>();
        if(secondPart)
        {
            secondPart.Begin(gameMaster);
        }
    }

    public void GetResultFromSecondaryCheck(bool secondaryCheck)
    {
        
    }

    /// <summary>
    /// Fires once every answered group is checked and every group of every component is correct.
    /// </summary>
    internal void CheckIfAllComponentsAreCorrect()
    {
        // If no group has picks, both counts are zero and this test passes. Any group with correct
        // slots but no picks then fails the exact-match test, so in effect every group that has
        // correct slots needs an answer.
        if(NumberOfSlotsChecked == NumberOfSlotsActive)
        {
            for (int i = 0; i < circleComponents.Length; i++)
            {
                for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
                {
                    if (!circleComponents[i].CircleGroups[j].AreTheSelectedCorrect())
                    {
                        return;
                    }
                }
            }
            TriggerSecondPart();
        }
    }

    /// <summary>
    /// Hides only the per-group solo check buttons and leaves the slots as they are.
    /// </summary>
    public void HideThisTask()
    {
        for (int i = 0; i < circleComponents.Length; i++)
        {
            for (int j = 0; j < circleComponents[i].CircleGroups.Length; j++)
            {
                circleComponents[i].CircleGroups[j].soloCheckButton.gameObject.SetActive(false);
            }
        }
    }
}
