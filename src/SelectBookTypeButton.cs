/*
 * Passes a press on this button to the MyUIDropDown two levels up, using the button's sibling
 * index as the chosen book.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectBookTypeButton : MonoBehaviour, IPointerDownHandler {
    private MyUIDropDown myUIDropDown;

    public void Start() {
        myUIDropDown = transform.parent.parent.GetComponent<MyUIDropDown>();
    }

    public void OnPointerDown(PointerEventData eventData) {
        myUIDropDown.BookSelected(transform.GetSiblingIndex());
    }
}
