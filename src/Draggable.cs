/*
 * Pans the whiteboard's ZoomBox by dragging, but only while zoomStepCounter is above zero. A press
 * records the ZoomBox's local position and the mouse position. It then starts a coroutine that,
 * each frame until release, places the ZoomBox at that start position plus the mouse movement. The
 * result is clamped to bounds worked out from the ZoomBox's parent and this object's scaled size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public class Draggable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public WhiteboardInteraction whiteboardInteraction;
    public float minValueX, minValueY;
    
    bool isMouseDown;
    Vector3 startMousePosition;
    Vector3 startPosition;
    RectTransform container;

    IEnumerator CursorTrackingCoroutine;
    public void Awake()
    {
        // Requires an object tagged GameMaster that carries a WhiteboardInteraction component.
        whiteboardInteraction = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().GetComponent<WhiteboardInteraction>();
    }
    public void OnPointerDown(PointerEventData dt)
    {
        if (whiteboardInteraction.zoomStepCounter > 0)
        {
            isMouseDown = true;
            startPosition = whiteboardInteraction.ZoomBox.transform.localPosition;
            startMousePosition = Input.mousePosition;
            CursorTrackingCoroutine = CursorTracking_coroutine();
            StartCoroutine(CursorTrackingCoroutine);
        }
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
        while (isMouseDown)
        {
            container = whiteboardInteraction.ZoomBox.transform.parent.GetComponent<RectTransform>();
            Vector3 deltaMousePosition = Input.mousePosition - startMousePosition;
            // Motion is relative to where the press began, so the ZoomBox does not jump to the
            // cursor.
            Vector3 cursorTarget = startPosition + deltaMousePosition;
            // Each bound is half the gap between this object's scaled size and the container's
            // size, and it is recomputed every frame. For example, a 1920-wide container and a
            // 1920-wide object at scale 2 give (-1920 + 3840) / 2 = 960, so x is held in [-960,
            // 960]. At scale 1 the bound is 0.
            minValueX = (-container.sizeDelta.x + GetComponent<RectTransform>().sizeDelta.x * GetComponent<RectTransform>().transform.localScale.x) / 2;
            minValueY = (-container.sizeDelta.y + GetComponent<RectTransform>().sizeDelta.y * GetComponent<RectTransform>().transform.localScale.y) / 2;
            cursorTarget = new Vector2(Mathf.Clamp(cursorTarget.x, -minValueX, minValueX), Mathf.Clamp(cursorTarget.y, -minValueY, minValueY));
            whiteboardInteraction.ZoomBox.transform.localPosition = cursorTarget;
            yield return null;
        }
    }
}
