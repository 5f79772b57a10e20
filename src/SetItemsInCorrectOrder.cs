/*
 * Runs a reorder puzzle over this object's children, whose SetItemsInCorrectOrder_Item components
 * forward presses to OnBoxClick. The first press marks a box, and the second swaps both boxes'
 * positions and sibling order. After every press each child's sibling index is compared with its
 * correctOrderIndex, and a full match tells the InterfaceHolder's ISetItemsInCorrectOrder that the
 * puzzle is solved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetItemsInCorrectOrder : MonoBehaviour {
    [SerializeField] private GameObject InterfaceHolder;
    /// <summary>
    /// -1 means no box is waiting for a partner; otherwise it holds the first box's sibling index.
    /// </summary>
    private int firstClickedIndex = -1;
    private List<Transform> itemsTransform;

    public Color SelectedColor = Color.green;
    public Color HighlightedColor = Color.green;

    public void OnBoxClick(Transform buttonTransform) {
        int thisButtonIndex = buttonTransform.GetSiblingIndex();

        if (firstClickedIndex == -1) {
            firstClickedIndex = thisButtonIndex;
            buttonTransform.GetComponent<RawImage>().color = SelectedColor;
        } else {
            if (firstClickedIndex != thisButtonIndex) {
                SwapBoxes(firstClickedIndex, thisButtonIndex);
            }
            firstClickedIndex = -1;
        }

        if (AreAllItemsInOrder()) {
            InterfaceHolder.GetComponent<ISetItemsInCorrectOrder>().TheItemsAreInTheCorrectOrder();
        }
    }

    private bool AreAllItemsInOrder() {
        foreach (Transform singleItem in gameObject.transform) {
            // Every child must carry SetItemsInCorrectOrder_Item; with no children the loop is
            // skipped and the check passes.
            if (singleItem.GetSiblingIndex() != singleItem.GetComponent<SetItemsInCorrectOrder_Item>().correctOrderIndex) {
                return false;
            }
        }
        return true;
    }

    private void SwapBoxes(int firstIndex, int secondIndex) {
        itemsTransform = new List<Transform>();

        foreach (Transform singleItem in gameObject.transform) {
            itemsTransform.Add(singleItem);
        }

        Vector3 p = itemsTransform[firstIndex].position;
        itemsTransform[firstIndex].position = itemsTransform[secondIndex].position;
        itemsTransform[secondIndex].position = p;

        Debug.Log(firstIndex.ToString() + " " + secondIndex.ToString());

        GameObject temporaryTransform = new GameObject {
            name = "dd"
        };

        Transform firstItem = itemsTransform[firstIndex];
        itemsTransform[firstIndex] = itemsTransform[secondIndex];
        itemsTransform[secondIndex] = firstItem;

        // Setting each item as first sibling from the last index down leaves the hierarchy in list
        // order; list A,C,B ends as A,C,B.
        for (int i = itemsTransform.Count - 1; i >= 0; i--) {
            print(i);
            itemsTransform[i].SetAsFirstSibling();
        }

        // firstClickedIndex still equals firstIndex here, so after the reorder the box at
        // firstIndex (the second one pressed) turns white and the first-pressed box, now at
        // secondIndex, takes HighlightedColor.
        transform.GetChild(firstClickedIndex).GetComponent<RawImage>().color = Color.white;
        transform.GetChild(secondIndex).GetComponent<RawImage>().color = HighlightedColor;
        firstClickedIndex = -1;
    }
}
