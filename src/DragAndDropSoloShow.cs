/*
 * Passes each pointer press on this object, with its ID, to the assigned component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDropSoloShow : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] internal DragAndDropComponent dragAndDropComponent;
    /// <summary>
    /// Stays -1 unless set in the Inspector.
    /// </summary>
    [SerializeField] internal int ID = -1;
    public void OnPointerDown(PointerEventData eventData)
    {
        dragAndDropComponent.SoloShowButtonPressed(ID);
    }
}
