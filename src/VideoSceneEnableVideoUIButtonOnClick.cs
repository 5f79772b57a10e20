/*
 * On the first press of any sibling, enables the linked button's raycasts. It then immediately
 * removes this component from every sibling, so the action runs once per group.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoSceneEnableVideoUIButtonOnClick : MonoBehaviour, IPointerDownHandler
{
    public NonDrawingGraphic button;
    public void OnPointerDown(PointerEventData eventData)
    {
        if(button != null)
        {
            button.raycastTarget = true;
        }

        var parent = transform.parent;
        for(int x = 0; x < parent.childCount; x++)
        {
            DestroyImmediate(parent.GetChild(x).GetComponent<VideoSceneEnableVideoUIButtonOnClick>());
        }
    }
}
