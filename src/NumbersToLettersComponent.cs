/*
 * Manages one group of letter cells. It links each cell back to this group and enables the group's
 * solo check button once every cell holds a letter. On check, it locks the cells, marks the button
 * correct or wrong, and offers a show-correct toggle. Cells call CheckIfCheckButtonShouldBeOnOrNot
 * whenever their letter changes. The logic object calls MassCheck and UnCheck for check-all. State
 * changes end by asking the logic to recompute the shared Check button.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumbersToLettersComponent : MonoBehaviour
{
    public NumbersToLettersLogic logic;
    public List<NumbersToLetters_Cell> MyCells = new List<NumbersToLetters_Cell>();
    public SoloCheckButton soloCheckButton;
    public OrangeBlueToggleButton showCorrectButton;

    public void Awake()
    {
        for (int i = 0; i < MyCells.Count; i++)
        {
            MyCells[i].component = this;
        }
    }

    /// <summary>
    /// Counts cells whose text is non-empty and enables the solo button only when all are filled.
    /// An empty cell list also enables it, since 0 == 0.
    /// </summary>
    public void CheckIfCheckButtonShouldBeOnOrNot()
    {
        int amountOfFilled = 0;
        //check if all cells aren't null
        for (int i = 0; i < MyCells.Count; i++)
        {
            if (MyCells[i].DoesTheTMPHaveAValue())
            {
                amountOfFilled++;
            }
        }
        print(amountOfFilled);
        if (amountOfFilled == MyCells.Count)
        {
            soloCheckButton.EnableSmallButton();
        }
        else
        {
            soloCheckButton.DisableSmallButton();
        }
        logic.RecalculateMassCheckStatus();
    }

    /// <summary>
    /// isSelected is flipped first. Check then sets it true again on either result, while UnCheck
    /// leaves it false.
    /// </summary>
    public void SoloCheckButtonPressed(SoloCheckButton soloCheckButton)
    {
        soloCheckButton.isSelected = !soloCheckButton.isSelected;
        logic.SoloCheckButtonPressed(soloCheckButton.isSelected);        
        if (soloCheckButton.isSelected)
        {
            SoundManager_static.PlayExerciseResult(Check());
        }
        else
        {
            UnCheck();
            showCorrectButton.gameObject.SetActive(false);
        }

        logic.RecalculateMassCheckStatus();
    }

    /// <summary>
    /// Returns early while the solo button shows its Disabled texture, so a group that was never
    /// filled is left as it is. Otherwise cells take clicks again and any revealed answers are
    /// replaced by the player's own letters.
    /// </summary>
    internal void UnCheck()
    {
        if (soloCheckButton.myImage.texture == soloCheckButton.Disabled)
        {
            return;
        }
        soloCheckButton.ChangeToCheckBlue();
        soloCheckButton.isSelected = false;
        
        for (int i = 0; i < MyCells.Count; i++)
        {           
            MyCells[i].Enable();
        }
        if(showCorrectButton.isSelected)
        {
            for (int i = 0; i < MyCells.Count; i++)
            {
                MyCells[i].RevertFromCorrect();
               
            }
            showCorrectButton.SetButtonColorToBlue();
            showCorrectButton.isSelected = false;

        }

        showCorrectButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cells are deselected and made unclickable before grading. Grading stops at the first wrong
    /// cell, which turns the button wrong and shows the show-correct toggle.
    /// </summary>
    bool Check()
    {
        for (int i = 0; i < MyCells.Count; i++)
        {
            MyCells[i].Deselect();
            MyCells[i].Dissable();
        }

        for (int i = 0; i < MyCells.Count; i++)
        {
            if (!MyCells[i].isCorrect())
            {
                soloCheckButton.ChangeToWrong();
                showCorrectButton.gameObject.SetActive(true);
                soloCheckButton.isSelected = true;
                return false;
            }
        }
        soloCheckButton.ChangeToCorrect();
        soloCheckButton.isSelected = true;
        return true;
    }

    public void ShowCorrectButtonPressed()
    {
        if (showCorrectButton.isSelected)
        {
            ShowCorrect();
        }
        else
        {
            RevertFromCorrect();
        }
    }

    public void RevertFromCorrect()
    {
        for (int i = 0; i < MyCells.Count; i++)
        {
            MyCells[i].RevertFromCorrect();
        }
    }

    public void ShowCorrect()
    {
        for (int i = 0; i < MyCells.Count; i++)
        {
            MyCells[i].SetCorrect();
        }      
    }

    /// <summary>
    /// A group whose button shows the Disabled texture counts as passing, so it does not fail a
    /// check-all.
    /// </summary>
    internal bool MassCheck()
    {
        if (soloCheckButton.myImage.texture == soloCheckButton.Disabled)
        {
            return true;
        }
        return Check();
    }
}
