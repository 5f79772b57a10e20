/*
 * Holds a UIDraggable reference and receives pointer-exit events, though its handler takes no
 * action.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CheckOnExitIfWeNeedCursorOrHand : MonoBehaviour, IPointerExitHandler, IEventSystemHandler
{
    public UIDraggable uidraggable;

    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
