/*
 * Coordinates the numbers-to-letters exercise. It links itself to every group and cell and tracks
 * the one cell that receives letters. It handles keyboard navigation, decoder input, and the
 * module-wide check and show-all commands. Decoder buttons call DecoderButtonPressed, which writes
 * into the selected cell and moves the selection forward through AllCells. Cells report selection
 * through LettersCellSelected and LettersCellDeselected. Groups call RecalculateMassCheckStatus
 * after each change, and that method drives the shared Check button through ButtonActions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class NumbersToLettersLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks
{   
    /// <summary>
    /// Letters offered by the decoder. Both a decoder button's sibling index and a cell's printed
    /// number minus one index into this array.
    /// </summary>
    public char[] CharsInDecoder;
    public NumbersToLettersComponent[] numbersToLettersComponents;
    /// <summary>
    /// The order of this list is the order used for Tab and arrow navigation and for auto-advance
    /// after a decoder press.
    /// </summary>
    public List<NumbersToLetters_Cell> AllCells = new List<NumbersToLetters_Cell>();
    public Action ShowAllSubscription;
    public Action HideAllSubscription;
    public Action MassChecklSubscription;
    public Action MassUncheckSubscription;
    public GameMaster gameMaster;
    /// <summary>
    /// The cell that receives decoder letters, or null when nothing is selected.
    /// </summary>
    NumbersToLetters_Cell selectedCell;
    public int numberOfActiveEntries;
    public int numberOfCheckedEntries;

    public void Awake()
    {
        for (int i = 0; i < numbersToLettersComponents.Length; i++)
        {
            numbersToLettersComponents[i].logic = this;
        }

        for (int i = 0; i < AllCells.Count; i++)
        {
            AllCells[i].logic = this;
        }
        // Delayed by 0.2 s through Invoke, so it runs after the Awake methods of objects loaded
        // together with this one.
        Invoke("ActivateTheFirstCell", 0.2f);
    }

    /// <summary>
    /// Re-links the first cell to its group and image and re-reads every cell's letter text. It
    /// then simulates a press on the first cell with null event data, which OnPointerDown does not
    /// read. This selects that cell and clears its entry.
    /// </summary>
    void ActivateTheFirstCell()
    {
        print(numbersToLettersComponents[0].gameObject.name);
        print(numbersToLettersComponents[0].MyCells[0].gameObject.name);
        numbersToLettersComponents[0].MyCells[0].component = numbersToLettersComponents[0];        
            numbersToLettersComponents[0].MyCells[0].myImage = numbersToLettersComponents[0].MyCells[0].transform.GetComponent<RawImage>();
        

        for (int j = 0; j < numbersToLettersComponents.Length; j++)
        {            
            for (int i = 0; i < numbersToLettersComponents[j].MyCells.Count; i++)
            {                
                numbersToLettersComponents[j].MyCells[i].letterSelectedTMP = numbersToLettersComponents[j].MyCells[i].transform.GetChild(0).GetComponent<TMPro.TMP_Text>();
            }
        }
        numbersToLettersComponents[0].MyCells[0].OnPointerDown(null);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab)||Input.GetKeyDown(KeyCode.RightArrow))
        {
            SelectedCell(1);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SelectedCell(-1);
        }
    }

    /// <summary>
    /// Moves the selection by modifier through AllCells. With nothing selected, +1 picks the first
    /// cell and -1 picks the last. Stepping past either end clears the selection. Example with 4
    /// cells: from index 3, +1 gives 4 == Count, so the selection becomes null, and the next Tab
    /// picks index 0 again.
    /// </summary>
    void SelectedCell(int modifier)
    {
        if (selectedCell == null)
        {            
            if(modifier == 1)
            {
                selectedCell = AllCells[0];
            }
            else
            {
                selectedCell = AllCells[AllCells.Count-1];
            }
            selectedCell.Selected();
        }
        else
        {
            int indexOfCurrentlySelected = AllCells.IndexOf(selectedCell);
            selectedCell.Deselect();
            if (AllCells.Count == indexOfCurrentlySelected + modifier)
            {
                selectedCell = null;
                return;
            }  
            if(indexOfCurrentlySelected + modifier < 0)
            {
                selectedCell = null;
                return;
            }  
            
            selectedCell = AllCells[indexOfCurrentlySelected + modifier];
            selectedCell.Selected();
        }
    }

    /// <summary>
    /// When isCheckPressed is true, mass-checks every group and returns true only when none failed;
    /// groups showing Disabled count as passed. When it is false, unchecks every group and returns
    /// false.
    /// </summary>
    public bool Check(bool isCheckPressed)
    {
        int numberOfFalse = 0;
        if (isCheckPressed)
        {
            for (int i = 0; i < numbersToLettersComponents.Length; i++)
            {
                if (!numbersToLettersComponents[i].MassCheck())
                {
                    numberOfFalse++;
                }
            }
            if (numberOfFalse == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            for (int i = 0; i < numbersToLettersComponents.Length; i++)
            {
                numbersToLettersComponents[i].UnCheck();
            }
        }
        return false;
    }

    public void GetResultFromSecondaryCheck(bool secondaryCheck)
    {
    }

    public void PassGameMaster(GameMaster _gameMaster)
    {
        gameMaster = _gameMaster;
    }

    /// <summary>
    /// Index 0 adds to mass check, 1 to mass uncheck, 2 to show all and 3 to hide all. Any other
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
            default:
                break;
        }
    }

    /// <summary>
    /// Removes the highlight, restores the player's letters in every group and notifies hide-all
    /// listeners. It then re-highlights the same cell, so the selection survives the hide.
    /// </summary>
    public void ReInstatePlayerSelections()
    {
        if (selectedCell != null)
        {
            selectedCell.Deselect();
        }
        print("reinstating");
        for (int i = 0; i < numbersToLettersComponents.Length; i++)
        {
            numbersToLettersComponents[i].RevertFromCorrect();
        }
        if (HideAllSubscription != null)
        {
            HideAllSubscription();
        }    
        if (selectedCell != null)
        {
            selectedCell.Selected();
        }
    }

    public Modules ReturnModuleType()
    {
        return Modules.Tick;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
    }

    /// <summary>
    /// Returns true when at least one group is checked or available for checking.
    /// </summary>
    public bool ShouldCheckReActivate()
    {
        RecalculateMassCheckStatus();
        if (numberOfActiveEntries > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Listeners are notified whether or not isShowAllPressed is true. The selectedCell reference
    /// is kept even though its highlight is removed.
    /// </summary>
    public void ShowAll(bool isShowAllPressed)
    {
        if (selectedCell != null)
        {
            selectedCell.Deselect();
        }
        if (isShowAllPressed)
        {
            for (int i = 0; i < numbersToLettersComponents.Length; i++)
            {
                numbersToLettersComponents[i].ShowCorrect();
            }            
        }
        if (ShowAllSubscription != null)
        {
            ShowAllSubscription();
        }
    }

    public void TaskCompleted()
    {
    }

    public void TasksToStopWhenSceneUnloads()
    {
    }

    /// <summary>
    /// Writes the letter, then advances to the next cell in AllCells. On the last cell only the
    /// highlight is removed while selectedCell still points at it, so a further press overwrites
    /// that cell.
    /// </summary>
    internal void DecoderButtonPressed(int _index)
    {
        if(selectedCell != null)
        {
            selectedCell.SetChar(CharsInDecoder[_index]);
            int indexOfCurrentlySelected = AllCells.IndexOf(selectedCell);
            selectedCell.Deselect();
            if (AllCells.Count == indexOfCurrentlySelected + 1)
            {
                return;
            }
            selectedCell = AllCells[indexOfCurrentlySelected + 1];
            selectedCell.Selected();
        }
    }

    internal void LettersCellSelected(NumbersToLetters_Cell numbersToLetters_Cell)
    {
        if (selectedCell != null)
        {
            selectedCell.Deselect();
        }
        selectedCell = numbersToLetters_Cell;       
    }

    internal void LettersCellDeselected()
    {
        selectedCell = null;
    }

    internal void SoloCheckButtonPressed(bool isSelected)
    {

    }

    /// <summary>
    /// A group counts as active when its solo button is selected or shows the Available texture,
    /// and as checked only when selected, so checked never exceeds active. Example: three groups,
    /// one checked, one available and one disabled give 2 active and 1 checked, so the Check button
    /// is untoggled and enabled. With none active the button is disabled, and when every active
    /// group is checked it is shown toggled.
    /// </summary>
    internal void RecalculateMassCheckStatus()
    {
        numberOfActiveEntries = 0;
        numberOfCheckedEntries = 0;
        for (int i = 0; i < numbersToLettersComponents.Length; i++)
        {
            if (numbersToLettersComponents[i].soloCheckButton.isSelected)
            {
                numberOfActiveEntries++;
                numberOfCheckedEntries++;
            }
            if (numbersToLettersComponents[i].soloCheckButton.myImage.texture == numbersToLettersComponents[i].soloCheckButton.Available)
            {
                numberOfActiveEntries++;
            }
        }
        if (numberOfActiveEntries == 0)
        {
            ButtonActions.DisableButton(UIButton.Check);
        }
        else if(numberOfCheckedEntries<numberOfActiveEntries)
        {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
            ButtonActions.EnableButton(UIButton.Check);
            print("numberOfCheckedEntries<numberOfActiveEntries");
        }
        else if (numberOfActiveEntries == numberOfCheckedEntries)
        {
            ButtonActions.SetToToggledState(UIButton.Check);
            ButtonActions.SetIsToggledValue(UIButton.Check, true);
            print("buttons are the same");        
        }
        else
        {
            ButtonActions.EnableButton(UIButton.Check);
        }
    }

    public void HideThisTask()
    {
    }
}
