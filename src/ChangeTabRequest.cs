/*
 * Pressing this object passes its sibling index to the TabController on its parent, so child order
 * picks the tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeTabRequest : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        transform.parent.GetComponent<TabController>().TabRequest(transform.GetSiblingIndex());
    }
}
