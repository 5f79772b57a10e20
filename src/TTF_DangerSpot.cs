/*
 * Tracks one clickable danger spot. Its first press, if a manager and fill image are set, hands
 * that fill image to the manager once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TTF_DangerSpot : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private Image fillImage;
    [SerializeField] private TTF_SafetyFirst manager;

    private bool clicked;

    private void Reset()
    {
        if (fillImage == null)
            fillImage = GetComponentInChildren<Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (clicked || manager == null || fillImage == null) return;

        clicked = true;
        // Turning off raycasts on this spot's own Image stops it from catching later presses.
        GetComponent<Image>().raycastTarget = false;

        manager.OnDangerClicked(fillImage);
    }
}
