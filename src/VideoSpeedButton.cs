/*
 * Sends this button's sibling index to the speed button manager found in its parents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoSpeedButton : MonoBehaviour, IPointerDownHandler
{
    private ManagerForSpeedButtons manager;

    public void Awake()
    {
        // Looked up once, so the button must already sit under a ManagerForSpeedButtons when it
        // wakes.
        manager = GetComponentInParent<ManagerForSpeedButtons>();
    }
    public void OnPointerDown(PointerEventData eventData)
    {

        manager.ButtonPressed(transform.GetSiblingIndex());
    }

}
