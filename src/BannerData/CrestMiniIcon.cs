/*
 * Forwards a pointer press to the ClassBannerCreator manager, passing this icon's sibling position
 * and its ButtonType value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BannerData
{
[RequireComponent(typeof(ButtonBasics))]
public class CrestMiniIcon : MonoBehaviour, IPointerDownHandler
{
    public ClassBannerCreator manager;
    public int ButtonType;
    public void OnPointerDown(PointerEventData eventData)
    {
        manager.CrestIconPressed(transform.GetSiblingIndex(), ButtonType);
    }
}
}
