/*
 * Drags a panel with the mouse while keeping it inside its parent's rectangle. A press stores the
 * offset between the panel and the mouse, so the panel keeps its grip point instead of jumping.
 * The press then starts a coroutine that repositions the panel every frame until OnPointerUp
 * clears the flag and stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class DraggablePanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool isMouseDown;
    Vector3 DifferenceCenterMouse;

    IEnumerator CursorTrackingCoroutine;

    public void OnPointerDown(PointerEventData dt)
    {
        isMouseDown = true;
        DifferenceCenterMouse = transform.position - Input.mousePosition;
        CursorTrackingCoroutine = CursorTracking_coroutine();
        StartCoroutine(CursorTrackingCoroutine);
    }

    public void OnPointerUp(PointerEventData dt)
    {
        isMouseDown = false;
        if (CursorTrackingCoroutine != null)
        {
            StopCoroutine(CursorTrackingCoroutine);
        }
    }

    IEnumerator CursorTracking_coroutine()
    {
        // Parent and panel sizes, parent scale and pivot are read once at drag start, so changes
        // made during a drag are not picked up.
        float screenWidth = transform.parent.GetComponent<RectTransform>().rect.width;
        float timerPanelWidth = GetComponent<RectTransform>().rect.width;

        float screenHeight = transform.parent.GetComponent<RectTransform>().rect.height;
        float timerPanelHeight = GetComponent<RectTransform>().rect.height;

        float screenScaleFactor = transform.parent.localScale.x;

        Vector2 PivotPoint = GetComponent<RectTransform>().pivot;

        while (isMouseDown)
        {
            
            Vector3 cursorTarget = Input.mousePosition + DifferenceCenterMouse;

            // x is held in [0, (parent width - panel width) × scale] and y in [panel height ×
            // pivot.y, (parent height + panel height × (pivot.y - 1)) × scale]. A 1920×1080 parent
            // at scale 1 with a 400×200 panel pivoted at y 0.5 gives x in [0, 1520] and y in [100,
            // 980].
            cursorTarget = new Vector3(Mathf.Clamp(cursorTarget.x, 0, (screenWidth - timerPanelWidth) * screenScaleFactor), Mathf.Clamp(cursorTarget.y, timerPanelHeight * PivotPoint.y, (screenHeight + timerPanelHeight * (PivotPoint.y - 1f)) * screenScaleFactor));
            transform.position = cursorTarget;
            yield return null;
        }
    }
}
