/*
 * Pressing this background tells the SwitchLabels_Game manager to clear its first selected card.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickResetHandlerBackground : MonoBehaviour, IPointerDownHandler
{
    public SwitchLabels_Game manager;

    public void OnPointerDown(PointerEventData eventData)
    {
        manager.ResetFirstCard();
    }
}
