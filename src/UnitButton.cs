/*
 * Handles a press on a unit button. It passes itself to the lesson selector and stores the book
 * type and the button's sibling index in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UnitButton : MonoBehaviour, IPointerDownHandler
{
    public int ID;
    public LessonSelector lessonSelector;
    public BookTypes bookType;

    public void OnPointerDown(PointerEventData eventData)
    {
        lessonSelector.ButtonSelected(this);
        PlayerPrefs.SetInt("SelectedBooktype", (int)bookType);
        
        // The stored unit is the sibling position, not ID, so reordering buttons in the hierarchy
        // changes it.
        PlayerPrefs.SetInt("SelectedUnit", transform.GetSiblingIndex());
    }
}
