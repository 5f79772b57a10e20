using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Moves its RectTransform so the grab point stays under the pointer, and raises OnPanelReleased
/// when the pointer lifts.
/// </summary>
public class DraggablePanel2 : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private Vector2 pointerOffset;
    private RectTransform panelRectTransform;
    public event Action OnPanelReleased;
    private void Awake()
    {
        panelRectTransform = GetComponent<RectTransform>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Records where inside the panel the press landed, in the panel's local space, so OnDrag
        // can subtract it.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            panelRectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out pointerOffset);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Make sure we have a valid RectTransform reference (in case we’re destroyed or null).
        if (panelRectTransform == null)
        {
            return;
        }

        // Convert the screen point to a world point on the panel's plane
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(
            panelRectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out globalMousePos))
        {
            // Position the panel at the mouse minus the offset so it won’t jump
            panelRectTransform.position = globalMousePos - panelRectTransform.TransformVector(pointerOffset);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Fires on every pointer release, including a press with no drag.
        OnPanelReleased?.Invoke();
    }
}
