/*
 * One answer group in a circle exercise. It holds its word slots, a solo check button, an optional
 * show-correct toggle and a count of selected slots, which SlotClicked keeps in step. Check grades
 * the group by requiring an exact match between the selected slots and the correct slots, then
 * colours and locks the slots and sets the buttons. UnCheck returns the group to blue selections
 * and reopens the slots. The count decides whether the solo check button shows gray (nothing
 * chosen) or blue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CircleGroup
{
    /// <summary>
    /// When true, selecting a slot sets the count to 1 instead of adding to it, because the slot
    /// clears the other slots first.
    /// </summary>
    public bool thereCanBeOnlyOne;
    public int numberOfClickedSlots;
    public List<CircleTheWord> Slots = new List<CircleTheWord>();
    public SoloCheckButton soloCheckButton;

    public List<int> middleindex = new List<int>();

    public GameObject ShowCorrectButton;

    /// <summary>
    /// Pick limit that the slot's click handler checks in multi-select groups.
    /// </summary>
    public int MaxNumberOfClickableSlots = 100;

    /// <summary>
    /// Call this after the slot's isSelected has flipped, because the count follows the new value.
    /// Example: in a multi-select group with 2 picked, deselecting one gives 1 and the button stays
    /// blue. Deselecting the last one gives 0 and the button turns gray.
    /// </summary>
    public void SlotClicked(CircleTheWord _slot)
    {
        if (_slot.isSelected)
        {
            if (thereCanBeOnlyOne)
            {
                numberOfClickedSlots = 1;
            }
            else
            {
                numberOfClickedSlots++;
            }
        }
        else
        {
            numberOfClickedSlots--;
        }

        if (numberOfClickedSlots == 0)
        {
            soloCheckButton.ChangeToCheckGray();
        }
        else
        {
            soloCheckButton.ChangeToCheckBlue();
        }
    }

    public bool Check()
    {
        for (int i = 0; i < Slots.Count; i++)
        {
            Slots[i].DissableSlots();

            if (Slots[i].isSelected)
            {
                Slots[i].VisualizeResult();   
            }
            else
            {
                Slots[i].SetToClear();
            }
        }

        // A wrong answer also shows the show-correct toggle, resets it to blue and clears its
        // selection.
        if (AreTheSelectedCorrect())
        {
            soloCheckButton.ChangeToCorrect();
        }
        else
        {
            soloCheckButton.ChangeToWrong();
            if (ShowCorrectButton != null)
            {
                ShowCorrectButton.SetActive(true);
                ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();

                ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().isSelected = false;

            }
        }


        // Grading runs a second time for the return value. It reads only the slot flags, so the
        // result is the same.
        return AreTheSelectedCorrect();
    }

    public void UnCheck()
    {
        Debug.Log("uncheck");
        // Colours are reset before the count test. With no picks, the method returns early and
        // does not re-enable the slots.
        DisplayBlueAndClearClickedSlots();

        if (numberOfClickedSlots == 0)
        {
            soloCheckButton.ChangeToCheckGray();
            return;
        }
        else
        {
            soloCheckButton.ChangeToCheckBlue();

            if (ShowCorrectButton != null)
            {
                ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();
                ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().isSelected = false;

                ShowCorrectButton.SetActive(false);
            }
        }

        for (int i = 0; i < Slots.Count; i++)
        {
            Slots[i].EnableSlots();
        }
    }

    public void DisplayBlueAndClearClickedSlots()
    {
        for (int i = 0; i < Slots.Count; i++)
        {
            if (Slots[i].isSelected)
            {
                Slots[i].GetComponent<Image>().color = Slots[i].ValrirexBlue;
            }
            else
            {
                Slots[i].GetComponent<Image>().color = Color.clear;
            }
        }
    }

    /// <summary>
    /// An answer is right only if every selected slot is correct and every correct slot is
    /// selected. A group with no slots counts as correct. Example: correct {A,B} with selected {A}
    /// gives false, because B is missed.
    /// </summary>
    public bool AreTheSelectedCorrect()
    {
        bool correctlySelected = true;

        for (int i = 0; i < Slots.Count; i++)
        {
            if (Slots[i].isSelected && !Slots[i].isCorrect)
            {
                correctlySelected = false;
            }

            if (!Slots[i].isSelected && Slots[i].isCorrect)
            {
                correctlySelected = false;
            }

            if (!correctlySelected)
            {
                break;
            }
        }

        return correctlySelected;
    }

    /// <summary>
    /// numberOfClickedSlots is left unchanged here; the caller's later SlotClicked call sets it.
    /// </summary>
    internal void MakeAllTheSlotsClearAndUnselected()
    {
        for (int i = 0; i < Slots.Count; i++)
        {
            Slots[i].isSelected = false;
            Slots[i].GetComponent<Image>().color = Color.clear;
        }
    }
}
