/*
 * Forwards hover events: entering or leaving this object tells the assigned manager to show or
 * hide both sets of texts for this object's sibling index, so that index must match the manager's
 * ordering.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TTF_ColorTags : MonoBehaviour, IPointerEnterHandler , IPointerExitHandler
{
    public NORBEDOR_WhatToWear_Manager manager;
    public void OnPointerEnter(PointerEventData eventData)
    {
        manager.UpdateMyTexts(true, transform.GetSiblingIndex());
        manager.UpdateDislikeTexts(true, transform.GetSiblingIndex());
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        manager.UpdateMyTexts(false, transform.GetSiblingIndex());
        manager.UpdateDislikeTexts(false, transform.GetSiblingIndex());
    }
}
