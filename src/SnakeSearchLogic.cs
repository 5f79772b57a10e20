/*
 * Coordinates several SnakeSearchComponent grids as one task behind the shared Check and show-all
 * buttons. It keeps two counters: active slots, which grids raise on their first found word, and
 * checked slots. Their property setters recalculate the shared Check button whenever either
 * changes. Check either checks every grid with found words or unchecks all of them, then raises
 * the registered mass-check or mass-uncheck actions. An optional TriggerSecondPartOfExersice on
 * this object is started when every grid is revealed and correct. GameMaster arrives through
 * PassGameMaster.
 */
using System;
using UnityEngine;

public class SnakeSearchLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks
{
    [Header("Sam Sample")]
    public SnakeSearchComponent[] snakeSearchComponents;

    /// <summary>
    /// Multicast callbacks filled by RegisterAnAction; they stay null until something registers.
    /// </summary>
    public Action ShowAllSubscription;
    public Action HideAllSubscription;
    public Action MassChecklSubscription;
    public Action MassUncheckSubscription;

    public GameMaster gameMaster;
    public int numberOfSlotsActive;
    public int numberOfSlotsChecked;
    public int NumberOfSlotsActive
    {
        get { return numberOfSlotsActive; }
        set
        {
            // Only a real change triggers recalculation, so assigning the same value leaves the
            // buttons alone.
            if (numberOfSlotsActive != value)
            {
                numberOfSlotsActive = value;
                CalculateCheckStatus();
            }
            
        }
    }

    public int NumberOfSlotsChecked
    {
        get { return numberOfSlotsChecked; }
        set
        {
            if (numberOfSlotsChecked != value)
            {
                numberOfSlotsChecked = value;
                CalculateCheckStatus();
            } 
        }
    }

    void CalculateCheckStatus()
    {
        // Without a GameMaster from PassGameMaster, the shared button is not touched.
        if (gameMaster != null)
        {
            // For example, 3 active and 3 checked shows Check on and toggled, 3 active and 2
            // checked shows it on but untoggled, and 0 active turns it off.
            if (NumberOfSlotsActive > 0)
            {
                ButtonActions.TurnOn(UIButton.Check);

                if (NumberOfSlotsChecked == NumberOfSlotsActive)
                {
                    ButtonActions.SilentlyToggle(UIButton.Check);
                }else
                    ButtonActions.SilentlyUntoggle(UIButton.Check);
            }
            else
            {
                ButtonActions.TurnOff(UIButton.Check);
            }
        }
    }

    TriggerSecondPartOfExersice secondPartOfExersice;
    public bool Check(bool checkToggled)
    {
        // A grid with no found words is neither checked nor counted as wrong, but it keeps the
        // second part from starting.
        bool allSlotsAreRevealed = true;
        int numberOfSlotsWithIncorrectWords =0;
        if (checkToggled)
        {
            for (int i = 0; i < snakeSearchComponents.Length; i++)
            {
                if (snakeSearchComponents[i].revealedWords>0)
                {
                    // Each SoloCheck call also adds one to NumberOfSlotsChecked, which the
                    // assignment below then sets to the active count.
                    if (snakeSearchComponents[i].SoloCheck() == false)
                    {
                        numberOfSlotsWithIncorrectWords++; 
                    }
                }
                else
                {
                    allSlotsAreRevealed = false;
                }
            }

            NumberOfSlotsChecked = NumberOfSlotsActive;
            if (MassChecklSubscription != null)
            {
                MassChecklSubscription();
            }

            // Looked up on every call; without this component the shared Check button is simply
            // shown toggled.
            secondPartOfExersice = GetComponent<TriggerSecondPartOfExersice>();
            if (secondPartOfExersice)
            {
                if (numberOfSlotsWithIncorrectWords == 0 && allSlotsAreRevealed)
                {
                    secondPartOfExersice.Begin(gameMaster);
                }
            }
            else
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
            

            // True when no checked grid was wrong, even if some grids had no found word.
            if (numberOfSlotsWithIncorrectWords == 0)
            {
                return true; //true means =  all slots ok
            }
            
            return false; //false means =  theremight be some but it doesnt matter 
        }
        else
        {
            for (int i = 0; i < snakeSearchComponents.Length; i++)
            {
                // Each grid's flag is cleared and its check undone; every SoloUnCheck lowers
                // NumberOfSlotsChecked before it is reset to 0 below.
                snakeSearchComponents[i].checkButton.isSelected = false;
                snakeSearchComponents[i].SoloUnCheck();
            }

            NumberOfSlotsChecked = 0;
            ShouldCheckReActivate();

            if (MassUncheckSubscription != null)
            {
                MassUncheckSubscription();
            }
            return false;
        }
    }

    public void PassGameMaster(GameMaster _gameMaster)
    {
        gameMaster = _gameMaster;
    }

    /// <summary>
    /// The index picks the event: 0 mass check, 1 mass uncheck, 2 show all, 3 hide all; any other
    /// index is ignored.
    /// </summary>
    public void RegisterAnAction(int index, Action action)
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
        }
    }

    /// <summary>
    /// Hides the show-all highlights in every grid, then lets subscribers undo their own.
    /// </summary>
    public void ReInstatePlayerSelections()
    {
        for (int i = 0; i < snakeSearchComponents.Length; i++)
        {
            snakeSearchComponents[i].SoloReInstate();
        }
        if (HideAllSubscription != null)
        {
            HideAllSubscription();
        }
    }

    public Modules ReturnModuleType()
    {
        return Modules.SnakeSearch;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
    }

    /// <summary>
    /// True as soon as any grid's check button is not selected.
    /// </summary>
    public bool ShouldCheckReActivate()
    {
        for (int i = 0; i < snakeSearchComponents.Length; i++)
        {
            Debug.Log("need to fix this");
            if (!snakeSearchComponents[i].checkButton.isSelected)
            {
                return true; 
            }
        }
        return false;
    }

    public void ShowAll(bool isShowAllPressed)
    {
        for (int i = 0; i < snakeSearchComponents.Length; i++)
        {
            snakeSearchComponents[i].ShowAllSolo();
        }

        if (ShowAllSubscription != null)
        {
            Debug.Log("about to call secindary show all");
            ShowAllSubscription();
        }

    }

    public void TasksToStopWhenSceneUnloads()
    {
    }

    public void TaskCompleted()
    {
    }

    public void GetResultFromSecondaryCheck(bool secondaryCheck)
    {
    }

    /// <summary>
    /// Called after one grid is solo-checked. It walks the grids in order and stops at the first
    /// grid that is either checked with no found words or unchecked with found words. Example: A
    /// checked with words and B unchecked with words gives 1 checked against 2 revealed, so nothing
    /// toggles. If B had no words, it would be skipped, and 1 against 1 toggles Check.
    /// </summary>
    internal void CheckIfAllAreChecked()
    {
        int numberOfSlotsWithIncorrectWords = 0;
        bool allSlotsAreRevealed = true;
        int numberOfCheckedSlots = 0;
        int numberOfRevealedSlots = 0;

        for(int i = 0; i < snakeSearchComponents.Length; i++)
        {
            if (snakeSearchComponents[i].checkButton.isSelected)
            {
                numberOfCheckedSlots++;
                numberOfRevealedSlots++;
                if (snakeSearchComponents[i].revealedWords > 0)
                {
                    // SoloCheck is called for each checked grid with found words, and each call
                    // adds one to NumberOfSlotsChecked.
                    if (snakeSearchComponents[i].SoloCheck() == false)
                    {
                        numberOfSlotsWithIncorrectWords++;
                    }
                }
                else
                {
                    allSlotsAreRevealed= false;
                    break;
                }
            }
            else
            {
                if (snakeSearchComponents[i].revealedWords > 0)
                {
                    numberOfRevealedSlots++;
                    allSlotsAreRevealed = false;
                    break;
                }
            }
        }

        secondPartOfExersice = GetComponent<TriggerSecondPartOfExersice>();
        if (secondPartOfExersice)
        {//we can infer check is toggled because this function only is called when Solo check becomes on or maybe was on at first
            if (numberOfSlotsWithIncorrectWords == 0 && allSlotsAreRevealed)
            {
                secondPartOfExersice.Begin(gameMaster);
            }
            else if(numberOfCheckedSlots == numberOfRevealedSlots)
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
        }else if (numberOfCheckedSlots == numberOfRevealedSlots)
        {
            ButtonActions.SilentlyToggle(UIButton.Check);
        }
    }

    public void HideThisTask()
    {
    }
}
