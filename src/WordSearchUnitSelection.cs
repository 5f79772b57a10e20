/*
 * A pointer press reports this object's sibling index minus one as the unit, so the second sibling
 * is unit 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WordSearchUnitSelection : MonoBehaviour, IPointerDownHandler
{
    public UnitSelectorForWordSearch unitSelectorForWordSearch;

    public void OnPointerDown(PointerEventData eventData)
    {
        unitSelectorForWordSearch.UnitSelectionMade(transform.GetSiblingIndex()-1);

    }
}
