/*
 * On each press, this spawns a click effect in TargetParent through CursorControllerStatic,
 * passing an offset from the parent's pivot to its centre.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickEffect : MonoBehaviour, IPointerDownHandler
{
    Vector2 offset;
    bool isOffsetCalculated;

    public RectTransform TargetParent;
 
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isOffsetCalculated)
        {
            // Example: pivot (0,1) and size (200,100) give (-100, 50). It is computed once, so
            // later pivot or size changes are not picked up.
            offset = new Vector2((TargetParent.pivot.x - 0.5f) * TargetParent.sizeDelta.x, (TargetParent.pivot.y - 0.5f) * TargetParent.sizeDelta.y);
            print(offset);
            isOffsetCalculated = true;
        }

        CursorControllerStatic.GenerateClickEffect(TargetParent, offset);
    }
}
