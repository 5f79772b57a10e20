/*
 * Tracks one kit item. Its first press, if a manager and fill image are set, plays the success
 * sound and reports the fill image to the manager once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TTF_KitItem : MonoBehaviour, IPointerDownHandler
{
    [Header("UI Fill")]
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
        // Turning raycasts off stops presses, although the manager turns them back on for every
        // kit item when the danger phase ends.
        GetComponent<Image>().raycastTarget = false;
        SoundManager_static.PlayExerciseResult(true);
        manager.OnKitItemClicked(fillImage);
    }
}
