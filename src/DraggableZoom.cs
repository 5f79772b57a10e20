/*
 * Pans zoomed whiteboard content by drag and keeps the screen-to-canvas factors used to size a
 * zoom-area marker. Every pointer handler, and ChangeToGrab, acts only while the attached
 * NonDrawingGraphic is a raycast target. A drag moves this transform sideways, up to a limit tied
 * to its x scale, and passes the vertical part of the pointer delta to contentContainerRect
 * instead. A press sets the drag-hand cursor and recomputes the multipliers that
 * RecalculateZoomAreaMarker uses to size ZoomAreaMarker from the mouse.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableZoom : MonoBehaviour, IPointerExitHandler, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public GameMaster gameMaster;
    public WhiteboardInteraction whiteboardInteraction;
    public bool isCreatingArea;
    public RectTransform ZoomAreaMarker;
    public Vector2 AreaStartingPoint;
    public Vector3 StartingPointPosiiton;
    Vector2 ZoomAreaEndPoint;
    public float screenAspectRatio, multiplierX, multiplierY, canvasAdjustedHeight;
    Vector3 deltaMovement;

    public RectTransform contentContainerRect;

    public LastStateHand myLastState = LastStateHand.outside;
    public void Awake()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (GetComponent<NonDrawingGraphic>().raycastTarget)
        {
            deltaMovement = (Vector3)eventData.delta;
            // Horizontal motion is zeroed when offsetMax.x is already past ±960 × (scale - 1) and
            // the pointer moves further outward. At scale 2 the limit is 960. At scale 1 it is 0,
            // so any outward step from beyond the center is blocked.
            if ((GetComponent<RectTransform>().offsetMax.x > 960f * (transform.localScale.x - 1f) && deltaMovement.x > 0) || (GetComponent<RectTransform>().offsetMax.x < -960f * (transform.localScale.x - 1f) && deltaMovement.x < 0))
            {
                deltaMovement.x = 0;
            }
            // The vertical delta pans contentContainerRect and is then zeroed, so this transform
            // itself moves only sideways.
            MoveContentContainer(deltaMovement.y);
            deltaMovement.y = 0;
            transform.position += deltaMovement;
        }
    }

    /// <summary>
    /// Both branches add valueY along Vector2.up, so positive values move the container up and
    /// negative values move it down.
    /// </summary>
    private void MoveContentContainer(float valueY)
    {
        if (valueY > 0)
        {
            contentContainerRect.anchoredPosition += Vector2.up * valueY;
        }
        else
        {
            contentContainerRect.anchoredPosition += Vector2.up * valueY;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GetComponent<NonDrawingGraphic>().raycastTarget)
        {
            myLastState = LastStateHand.inside;
            CursorControllerStatic.CursorToDragHand();
            CalculateScreenVariablesForThisBrushStroke();
        }
    }

    public void ChangeToGrab()
    {
        if (GetComponent<NonDrawingGraphic>().raycastTarget)
        {
            CursorControllerStatic.CursorToDragHand();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (GetComponent<NonDrawingGraphic>() && GetComponent<NonDrawingGraphic>().raycastTarget)
        {
            myLastState = LastStateHand.inside;
            CursorControllerStatic.CursorToDefault();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        if (GetComponent<NonDrawingGraphic>() && GetComponent<NonDrawingGraphic>().raycastTarget)
        {
            CursorControllerStatic.CursorToDragHand();
        }
    }

    private void CalculateScaleAndMovementForareaZoom()
    {
        float zoomValueX = 1920f / ZoomAreaMarker.sizeDelta.x;
        float zoomValueY = (canvasAdjustedHeight - 280f) / ZoomAreaMarker.sizeDelta.y;
        Transform _zoomAreaMarkerTransform = ZoomAreaMarker.transform.GetChild(0);
        _zoomAreaMarkerTransform.SetParent(ZoomAreaMarker.transform.parent);
        float finalZoomValue = zoomValueX;
        if (zoomValueX > zoomValueY)
        {
            finalZoomValue = zoomValueY;
        }
        if (finalZoomValue > 6f)
            finalZoomValue = 6f;

        Vector2 movementOfAreaZoom = _zoomAreaMarkerTransform.GetComponent<RectTransform>().anchoredPosition;
        whiteboardInteraction.ZoonInFromArea(finalZoomValue, movementOfAreaZoom);

        Destroy(_zoomAreaMarkerTransform.gameObject);
        Destroy(ZoomAreaMarker.gameObject);
    }

    public void RecalculateZoomAreaMarker()
    {

        RectTransformUtility.ScreenPointToLocalPointInRectangle(ZoomAreaMarker.transform.parent.GetComponent<RectTransform>(), Input.mousePosition, null, out ZoomAreaEndPoint);
        // Width grows as the mouse moves right of StartingPointPosiiton, and height grows as it
        // moves down, with screen pixels scaled by the multipliers from the last press. For
        // example, a 100-pixel drag down and to the right on a 1280×720 screen gives a 150×150
        // marker.
        ZoomAreaMarker.sizeDelta = new Vector2((Input.mousePosition.x - StartingPointPosiiton.x) * multiplierX, (StartingPointPosiiton.y - Input.mousePosition.y) * multiplierY);
    }

    private void CalculateScreenVariablesForThisBrushStroke()
    {
        // Maps screen pixels to a 1920-wide reference canvas that keeps the screen's aspect. At
        // 1280×720 the ratio is about 1.78, multiplierX is 1.5, canvasAdjustedHeight is 1080 and
        // multiplierY is 1.5.
        screenAspectRatio = (float)Screen.width / (float)Screen.height;
        multiplierX = 1920f / ((float)Screen.width);
        canvasAdjustedHeight = 1920f / screenAspectRatio;
        multiplierY = canvasAdjustedHeight / (float)Screen.height;
    }
}
