/*
 * Pressing a child passes its sibling index to the ClickerController on its parent, which uses it
 * as an index into its images.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Clicker : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        transform.parent.GetComponent<ClickerController>().ClickerSent(transform.GetSiblingIndex());
    }
}
