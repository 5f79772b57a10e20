/*
 * Holds the circle groups of one exercise block and routes each group's button presses, and the
 * block-wide display changes, to those groups. A solo check button switches its group between a
 * graded state, with result colours and locked slots, and an editable state, with blue picks. It
 * also reports the new state to the shared CircleLogic counters. The show-correct toggle swaps a
 * graded group between the answer key and the player's graded picks. The bulk methods walk every
 * slot of every group to enable it, disable it or reveal its answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleComponent : MonoBehaviour
{
    public CircleLogic circleLogic;
    Color ValrirexBlue = new Color(0 / 255.0f, 102 / 255.0f, 204 / 255.0f, 255 / 255.0f);

    public CircleGroup[] CircleGroups;

    /// <summary>
    /// The pressed button must belong to one of the groups. The search matches it by reference.
    /// </summary>
    public void CheckButtonPressed(SoloCheckButton _soloCheckButton)
    {
        int theIndex = -1;
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            if (_soloCheckButton == CircleGroups[i].soloCheckButton)
            {
                theIndex = i;
                break;
            }
        }

        CircleGroup cg = CircleGroups[theIndex];
        cg.soloCheckButton.isSelected = !cg.soloCheckButton.isSelected;

        // The counter update runs first. If this press checks the last active group, the follow-up
        // step can start before this group is coloured and its result sound plays.
        circleLogic.SoloCheckButtonInteraction(cg.soloCheckButton.isSelected);

        if (cg.soloCheckButton.isSelected)
        {
            // Check colours and locks the slots, and its correct or wrong result picks the sound.
            SoundManager_static.PlayExerciseResult(cg.Check());
        }
        else
        {
            cg.UnCheck();
        }
    }

    /// <summary>
    /// Finds the group by matching the toggle's GameObject. A selected toggle shows the answer key,
    /// and a deselected one restores the graded view of the player's picks.
    /// </summary>
    public void SoloShowCorrectOnly(OrangeBlueToggleButton _soloShowButton)
    {
        int theIndex = -1;
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            if (_soloShowButton.gameObject == CircleGroups[i].ShowCorrectButton)
            {
                theIndex = i;
                break;
            }
        }

        print("the is ==" + theIndex);

        if (_soloShowButton.isSelected)
        {
            for (int i = 0; i < CircleGroups[theIndex].Slots.Count; i++)
                CircleGroups[theIndex].Slots[i].ShowOnlyCorrect();
        }
        else
        {
            for (int i = 0; i < CircleGroups[theIndex].Slots.Count; i++)
                CircleGroups[theIndex].Slots[i].RevertToChecked();
        }
    }

    /// <summary>
    /// ShowOnlyCorrect also disables clicks, so after this every slot is locked.
    /// </summary>
    internal void MassShowCorrectOnly()
    {
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            for (int j = 0; j < CircleGroups[i].Slots.Count; j++)
            {
                CircleGroups[i].Slots[j].ShowOnlyCorrect();
            }
        }
    }

    internal void DisplayBlueAndClearClickedSlots()
    {
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            CircleGroups[i].DisplayBlueAndClearClickedSlots();
        }
    }

    public void DisplayGreenAndClearClickedSlots()
    {
    }

    public void EnableAllSlots()
    {
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            for (int j = 0; j < CircleGroups[i].Slots.Count; j++)
            {
                CircleGroups[i].Slots[j].EnableSlots();
            }
        }
    }

    public void DissableAllSlots()
    {
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            for (int j = 0; j < CircleGroups[i].Slots.Count; j++)
            {
                CircleGroups[i].Slots[j].DissableSlots();
            }
        }
    }

    /// <summary>
    /// Called when leaving a show-all view. Groups still solo-checked are graded again, and the
    /// rest go back to the blue editable state.
    /// </summary>
    public void ShowAllUnchecked()
    {
        for (int i = 0; i < CircleGroups.Length; i++)
        {
            if (CircleGroups[i].soloCheckButton.isSelected)
            {
                CircleGroups[i].Check();
                // When the group is wrong, Check clears this toggle's selection, so the test below
                // sees the state Check leaves behind.
                if (CircleGroups[i].ShowCorrectButton != null)
                {
                    if (CircleGroups[i].ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().isSelected)
                    {
                        SoloShowCorrectOnly(CircleGroups[i].ShowCorrectButton.GetComponent<OrangeBlueToggleButton>());
                    }
                }
            }
            else
            {
                CircleGroups[i].UnCheck();
            }
        }
    }
}
