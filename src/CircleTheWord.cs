/*
 * One clickable word slot in a circle group. On pointer down it toggles its selection and blue
 * highlight, within the group's single-choice mode and pick limit. It then updates the group's
 * count and the page's check-button state. The other methods paint the slot for grading (green for
 * correct, red for wrong) or for the answer key, or clear it. They also turn its click detection
 * off and on through the Image's raycast target.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CircleTheWord : MonoBehaviour, IPointerDownHandler
{
    public int CircleGroupID;
    public bool isCorrect;
    public bool isSelected;

    public CircleComponent circleComponent;
    internal Color ValrirexBlue = new Color(0 / 255.0f, 102 / 255.0f, 204 / 255.0f, 255 / 255.0f);
    Color ValrirexGreen = new Color(0 / 255.0f, 204 / 255.0f, 0 / 255.0f, 255 / 255.0f);


    /// <summary>
    /// Finds its group by looking for itself in each group's slot list. If it is in none,
    /// CircleGroupID keeps its serialized value.
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < circleComponent.CircleGroups.Length; i++)
        {
            if (circleComponent.CircleGroups[i].Slots.Contains(this))
            {
                
                CircleGroupID = i;
                return;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        CircleGroup cg = circleComponent.CircleGroups[CircleGroupID];

        // Clicks are ignored while the group is solo-checked.
        if (!cg.soloCheckButton.isSelected)
        {
            if (cg.thereCanBeOnlyOne)
            {
                if (isSelected)
                {
                    isSelected = false;
                    GetComponent<Image>().color = Color.clear;
                }
                else
                {
                    // In single-choice mode, the other slots are cleared before this one is
                    // selected, so at most one stays selected.
                    cg.MakeAllTheSlotsClearAndUnselected();
                    isSelected = true;
                    GetComponent<Image>().color = ValrirexBlue;
                }
                SlotClickedActions(cg);
            }
            else
            {
                // At the limit, only deselecting is allowed. Example: with a limit of 2 and 2
                // picked, clicking a third slot does nothing, and clicking a picked one clears it.
                if(cg.numberOfClickedSlots != cg.MaxNumberOfClickableSlots)
                {
                    isSelected = !isSelected;
                    if (isSelected)
                    {
                        GetComponent<Image>().color = ValrirexBlue;
                    }
                    else
                    {
                        GetComponent<Image>().color = Color.clear;
                    }
                    SlotClickedActions(cg);
                }
                else if(isSelected)
                {
                    isSelected = false;
                    GetComponent<Image>().color = Color.clear;
                    // This path updates the group's count but does not call
                    // CircleLogic.SlotInteraction.
                    cg.SlotClicked(this);
                }
            }
        }
    }

    private void SlotClickedActions(CircleGroup cg)
    {
        cg.SlotClicked(this);
        circleComponent.circleLogic.SlotInteraction();
    }

    public void VisualizeResult()
    {
        if (isCorrect)
        {
            GetComponent<Image>().color = ValrirexGreen;
        }
        else
        {
            GetComponent<Image>().color = Color.red;
        }
    }

    /// <summary>
    /// Also disables clicks. Correct slots turn green even if the player did not select them.
    /// </summary>
    public void ShowOnlyCorrect()
    {
        DissableSlots();
        if (isCorrect)
        {
            GetComponent<Image>().color = ValrirexGreen;
        }
        else
        {
            GetComponent<Image>().color = Color.clear;
        }
    }

    public void RevertToChecked()
    {
        if (isSelected)
        {
            if (isCorrect)
            {
                GetComponent<Image>().color = ValrirexGreen;
            }
            else
            {
                GetComponent<Image>().color = Color.red;
            }
        }
        else
        {
            GetComponent<Image>().color = Color.clear;
        }
    }

    public void SetToClear()
    {
        GetComponent<Image>().color = Color.clear;
    }

    public void DissableSlots()
    {
        GetComponent<Image>().raycastTarget = false;
    }

    /// <summary>
    /// The slot stays disabled while its group is solo-checked, so graded picks cannot change.
    /// </summary>
    public void EnableSlots()
    {
        if (!circleComponent.CircleGroups[CircleGroupID].soloCheckButton.isSelected)
        {
            GetComponent<Image>().raycastTarget = true;
        }
    }
}
