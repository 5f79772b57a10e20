/*
 * Represents one answer slot in a drag-and-drop exercise and reports clicks, drags and hover to
 * the shared dragAndDropComponent and its dragAndDropLogic. A slot holds the chosen answer in
 * selectedID, where -1 means empty, and raises OnVariableChange whenever that value changes. In
 * non-tap-tap mode, pressing a filled slot starts a coroutine that drags a copy of its label until
 * the left button is released. Meanwhile OnPointerEnter and OnPointerExit keep
 * slotUnderDraggingMouse pointing at the slot under the cursor, so the logic can tell where the
 * drop landed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
public class DragAndDropSlot : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int correctID = -1;
    public int selected_ID = -1;
    /// <summary>
    /// Equal values return early, so assigning the current value never raises OnVariableChange.
    /// </summary>
    public int selectedID
    {
        get => selected_ID;
        set
        {
            if (selected_ID == value) return;
            selected_ID = value;
            if (OnVariableChange != null) OnVariableChange(selected_ID);//this line should always be last to execute to prevent bugs
        }
    }
    public string finalForm = string.Empty;
    public delegate void OnVariableChangeDelegate(int mySelectedID);
    public event OnVariableChangeDelegate OnVariableChange;
    public int GroupID = -1;
    public List<int> selected_GroupID = new List<int>();
    public DragAndDropComponent dragAndDropComponent;
    public bool isMouseDown;
    IEnumerator DragSlotCoroutine;
    private GameObject CloneSlot;

    /// <summary>
    /// Returns true on the first of three matches: selectedID equals correctID, selectedID equals
    /// additionalCorrectAnswer of a DragAndDropAcceptMultipleAnswers on the same object, or, when
    /// CheckByGroups is set, GroupID appears in selected_GroupID. For example, correctID 3 with
    /// selectedID 3 returns true before any component lookup.
    /// </summary>
    public bool IsSlotCorrect()
    {
        if (correctID == selectedID)
            return true;

        if (GetComponent<DragAndDropAcceptMultipleAnswers>() != null && GetComponent<DragAndDropAcceptMultipleAnswers>().additionalCorrectAnswer == selectedID)
            return true;

        if (dragAndDropComponent.dragAndDropLogic.CheckByGroups)
        {
            for (int i = 0; i < selected_GroupID.Count; i++)
            {
                if (GroupID == selected_GroupID[i])
                    return true;
            }
        }

        return false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // SlotClicked runs in both modes and before the empty check, so a tap on an empty slot is
        // still reported.
        dragAndDropComponent.SlotClicked(this);
        if (!dragAndDropComponent.dragAndDropLogic.isTapTap)
        {
            if (selectedID == -1) return;
            DragSlotCoroutine = DraggingSlot_coroutine();
            StartCoroutine(DragSlotCoroutine);
        }
    }
    public IEnumerator DraggingSlot_coroutine()
    {
        isMouseDown = true;
        // The clone of the label child is parented two levels above the logic object and follows
        // Input.mousePosition. The original label's text is blanked, so the answer appears to
        // leave the slot.
        CloneSlot = Instantiate((gameObject.transform.GetChild(0)).gameObject, dragAndDropComponent.dragAndDropLogic.transform.parent.parent);
        gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = string.Empty;
        StartCoroutine(dragAndDropComponent.dragAndDropLogic.PlaceImmovableScrollRect());
        while (isMouseDown)
        {
            CloneSlot.transform.position = Input.mousePosition;
            // The loop ends on the frame after the left button is released. Then the clone is
            // destroyed and DraggedSlotReleased receives this slot, while slotUnderDraggingMouse
            // holds the slot the pointer is over, or null.
            if (Input.GetMouseButtonUp(0))
            {
                isMouseDown = false;
            }
            yield return null;
        }
        Destroy(CloneSlot);
        dragAndDropComponent.dragAndDropLogic.DraggedSlotReleased(this);
        StartCoroutine(dragAndDropComponent.dragAndDropLogic.PlaceScrollRect());
    }
    public void TriggerClickFromDrop()
    {
        dragAndDropComponent.SlotClicked(this);
    }

    public void DissableSlot()
    {
       GetComponent<Image>().raycastTarget = false;
        print("who dissabled me");
    }

    public void EnableSlot()
    {
        GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// In tap-tap mode slotUnderDraggingMouse is left untouched, since only a drag reads it.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (dragAndDropComponent.dragAndDropLogic.isTapTap) return;
        dragAndDropComponent.dragAndDropLogic.slotUnderDraggingMouse = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (dragAndDropComponent.dragAndDropLogic.isTapTap) return;
        dragAndDropComponent.dragAndDropLogic.slotUnderDraggingMouse = null;
    }
}
