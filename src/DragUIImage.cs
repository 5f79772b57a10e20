/*
 * Lets the pointer drag a UI image within its parent RectTransform, and raises the image above its
 * siblings when pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragUIImage : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    private RectTransform myImageRectTransform;
    private Vector2 offset;
    private Vector2 originAnchorPosition;


    private void Awake()
    {
        myImageRectTransform = GetComponent<RectTransform>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 localPointerPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myImageRectTransform, eventData.position, null, out localPointerPosition);

        originAnchorPosition = myImageRectTransform.anchoredPosition;

        // originAnchorPosition was just set to anchoredPosition, so offset is the negated press
        // point in the image's own space. A press 10 units right of the pivot gives (-10, 0),
        // which OnDrag adds to the pointer's position in parent space.
        offset = myImageRectTransform.anchoredPosition - localPointerPosition - originAnchorPosition;

        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 localPointerPosition;
        // The image moves only when the screen point maps onto the parent's plane.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(myImageRectTransform.parent as RectTransform, eventData.position, null, out localPointerPosition))
        {
            myImageRectTransform.anchoredPosition = localPointerPosition + offset;
        }
    }
}
