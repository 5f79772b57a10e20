/*
 * Makes one box of a SetItemsInCorrectOrder puzzle: presses go to the manager on the parent, and
 * hover tints the box only while it is plain white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetItemsInCorrectOrder_Item : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler {
    public int correctOrderIndex = -1;
    private SetItemsInCorrectOrder manager;
    public Color HighlightedColor = new Color(0.7877358f, 0.9511437f, 1f);

    public void Awake() {
        manager = transform.parent.GetComponent<SetItemsInCorrectOrder>();
    }

    public void OnPointerDown(PointerEventData eventData) {
        manager.OnBoxClick(transform);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        if (gameObject.GetComponent<RawImage>().color == Color.white) {
            gameObject.GetComponent<RawImage>().color = HighlightedColor;
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        // Only the hover tint is undone, so a box showing the manager's selected or highlighted
        // colour keeps it unless that colour equals this HighlightedColor.
        if (gameObject.GetComponent<RawImage>().color == HighlightedColor) {
            gameObject.GetComponent<RawImage>().color = Color.white;
        }
    }
}
