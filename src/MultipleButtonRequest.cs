/*
 * Passes a press to the parent's MultipleButtonController, using the child's position under the
 * parent as the index into its buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MultipleButtonRequest : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        transform.parent.GetComponent<MultipleButtonController>().ButtonPressed(transform.GetSiblingIndex());
    }
}
