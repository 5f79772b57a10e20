/*
 * Sends this item's sibling index to the word search manager when pressed, so item order in the
 * hierarchy picks the unit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UnitLessonSearchListPressed : MonoBehaviour, IPointerDownHandler
{
    public WordSearchManager manager;

    public void OnPointerDown(PointerEventData eventData)
    {
        manager.LoadTheUnitLessonList(transform.GetSiblingIndex());
    }
}
