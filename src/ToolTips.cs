/*
 * Shows the `info` object while the pointer is over this UI element and hides it on exit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class ToolTips : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    [SerializeField]
    private GameObject info;

    /// <summary>
    /// Both handlers are explicit interface implementations, so they are reached only through the
    /// interfaces the EventSystem calls.
    /// </summary>
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        info.SetActive(true);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        info.SetActive(false);
    }


}
