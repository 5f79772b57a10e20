/*
 * Runs one multiple-choice question. Presses come in through ChoiceButtonPressed, which keeps a
 * selection list capped at maxSelectableButtons, colours the buttons and tells
 * multipleChoiceLogic. The solo check toggle marks each selected option correct or wrong and locks
 * the buttons, and unchecking restores them. With three or more options, a failed check shows a
 * toggle that swaps between the correct answers and the check result. Both isCorrect and the
 * selection list must line up with buttons by index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MultipleChoiceComponent : MonoBehaviour
{
    public List<FourStateMultipleChoicesButton> buttons = new List<FourStateMultipleChoicesButton>();
    /// <summary>
    /// Each entry flags whether the option at the same index in buttons is a right answer.
    /// </summary>
    public List<bool> isCorrect = new List<bool>();
    public MultipleChoiceLogic multipleChoiceLogic;
    public SoloCheckButton soloCheckButton;

    public GameObject ShowCorrectButton;

    [Header("Max Selectable Buttons")]
    public int maxSelectableButtons = 0;
    /// <summary>
    /// Holds selections in the order they were made, oldest first, so the oldest can be dropped
    /// when the cap is reached.
    /// </summary>
    private List<FourStateMultipleChoicesButton> currentlySelectedButtons = new List<FourStateMultipleChoicesButton>();
    public void ShowCorrectOnly()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (isCorrect[i])
            {
                buttons[i].SetToCorrect();
            }
            else
            {
                buttons[i].SetToDefault();
            }
        }
    }

    public bool HasSelectedButton()
    {
        return currentlySelectedButtons.Count > 0;
    }

    /// <summary>
    /// Only selected wrong options count as mistakes, so an unselected right answer does not fail
    /// the check. For example, with A and C correct and only A selected, there are 0 mistakes and
    /// the result is correct. Every button is disabled while checked.
    /// </summary>
    public bool SoloCheck(bool solo)
    {
        int mistakes = 0;
        Debug.Log("I am checking now");
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].DissableButton();
            if (buttons[i].isSelected)
            {
                if (isCorrect[i])
                {
                    buttons[i].SetToCorrect();
                }
                else
                {
                    mistakes++;
                    buttons[i].SetToWrong();
                }
            }
            else
            {
                buttons[i].SetToDefault();
            }
        }

        if (mistakes == 0)
        {
            soloCheckButton.ChangeToCorrect();
            return true;
        }
        else
        {
            soloCheckButton.ChangeToWrong();
            // The show-correct toggle appears only for three or more options, and it is reset to
            // unselected blue each time.
            if (buttons.Count >= 3)
            {

                ShowCorrectButton.SetActive(true);
                OrangeBlueToggleButton orangeBlueToggleButton = ShowCorrectButton.GetComponent<OrangeBlueToggleButton>();
                orangeBlueToggleButton.isSelected = false;
                orangeBlueToggleButton.SetButtonColorToBlue();
            }
            return false;
        }
    }

    /// <summary>
    /// Re-enables every button and redraws each as selected or default. The show-correct toggle is
    /// hidden again where it was shown.
    /// </summary>
    public void UnCheck()
    {
        soloCheckButton.ChangeToCheckBlue();
        if (buttons.Count >= 3)
        {
            ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();
            ShowCorrectButton.SetActive(false);
        }
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].EnableButton();
            if (buttons[i].isSelected)
            {
                buttons[i].SetToSelected();
            }
            else
            {
                buttons[i].SetToDefault();
            }
        }
    }

    public void ChoiceButtonPressed(FourStateMultipleChoicesButton clickedButton)
    {
        //if choice is selected uncheck, change colour only back
        //else {check if there is another one already selected and revert that one back and then highlight current} {if they are more that the allowed leftmost goes back to default state}
        if (clickedButton.isSelected)
        {
            // Deselecting also removes the button from the order list, so it is never dropped
            // twice.
            clickedButton.isSelected = false; //set it to default
            clickedButton.SetToDefault();
            currentlySelectedButtons.Remove(clickedButton);
        }
        else
        {
            // When the limit is reached, the oldest selection is dropped first. With
            // maxSelectableButtons 0 and an empty list there is nothing to drop.
            if (currentlySelectedButtons.Count >= maxSelectableButtons && currentlySelectedButtons.Count > 0)
            {
                FourStateMultipleChoicesButton oldestSelectedButton = currentlySelectedButtons[0];
                oldestSelectedButton.isSelected = false;
                oldestSelectedButton.SetToDefault();
                currentlySelectedButtons.RemoveAt(0);
            }

            clickedButton.isSelected = true;
            clickedButton.SetToSelected();
            currentlySelectedButtons.Add(clickedButton);
        }

        // The check button is blue while anything is selected and gray when nothing is.
        if (HasSelectedButton())
        {
            soloCheckButton.ChangeToCheckBlue();
        }
        else
        {
            soloCheckButton.ChangeToCheckGray();
        }
        multipleChoiceLogic.ChangeInSelectedButtons();
    }

    /// <summary>
    /// The toggle's isSelected is read as already set by the caller: selected shows only the right
    /// answers, unselected redraws the check result.
    /// </summary>
    public void SoloShowCorrectPressed(OrangeBlueToggleButton soloShowButton)
    {
        if (soloShowButton.isSelected)
        {
            ShowCorrectOnly();
        }
        else
        {
            RevertSoloShowAllToCheck();
        }
    }

    /// <summary>
    /// Redraws the check result without disabling buttons or changing the check button.
    /// </summary>
    private void RevertSoloShowAllToCheck()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].isSelected)
            {
                if (isCorrect[i])
                {
                    buttons[i].SetToCorrect();
                }
                else
                {
                    buttons[i].SetToWrong();
                }
            }
            else
            {
                buttons[i].SetToDefault();
            }
        }
    }

    public void SoloCheckPressed(SoloCheckButton soloCheckButton)
    {
        // The flag is flipped and the logic is told before checking, and the check's result picks
        // the sound.
        soloCheckButton.isSelected = !soloCheckButton.isSelected;

        multipleChoiceLogic.ChangeInSoloCheck();

        if (soloCheckButton.isSelected)
        {
            SoundManager_static.PlayExerciseResult(SoloCheck(true));
        }
        else
        {
            UnCheck();
        }
    }

    /// <summary>
    /// Clears every selection and the order list together, so the cap starts again from empty.
    /// </summary>
    public void DeselectThePreviousPressedButton()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].isSelected)
            {
                buttons[i].SetToDefault();
                buttons[i].isSelected = false;
            }
        }

        currentlySelectedButtons.Clear();
    }

    /// <summary>
    /// After a mass show-all, a checked question gets its small button back and shows the right
    /// answers again if its toggle is on. An unchecked one is redrawn from its selections.
    /// </summary>
    public void RevertFromMassShowAll()
    {
        if (soloCheckButton.isSelected)
        {
            soloCheckButton.EnableSmallButton();
            if (ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().isSelected)
            {
                ShowCorrectOnly();
            }
        }
        else
        {
            if (HasSelectedButton())
            {
                soloCheckButton.EnableSmallButton();
                soloCheckButton.ChangeToCheckBlue();
            }

            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].isSelected)
                {
                    buttons[i].SetToSelected();
                }
                else
                {
                    buttons[i].SetToDefault();
                }
            }
        }
    }

    public void DissableAllSlots()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].DissableButton();
        }
    }

    public void EnableAllSlots()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].EnableButton();
        }
    }

    /// <summary>
    /// Only the look is reset, and isSelected and the order list stay as they are.
    /// </summary>
    public void DisplayBlueAndClearClickedSlots()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].SetToDefault();
        }
    }

    /// <summary>
    /// Same as UnCheck's button loop, without touching the check or show-correct buttons.
    /// </summary>
    public void ActivateTheSelectedButtons()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].EnableButton();
            if (buttons[i].isSelected)
            {
                buttons[i].SetToSelected();
            }
            else
            {
                buttons[i].SetToDefault();
            }
        }
    }

    /// <summary>
    /// Stricter than SoloCheck, because every option must be selected exactly when it is correct.
    /// With A and C correct and only A selected, this returns false.
    /// </summary>
    public bool AreMyOptionsAllCorrect()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].isSelected != isCorrect[i])
            {
                return false;
            }
        }
        return true;
    }
}
