/*
 * Stores this object's lesson number in SceneDetails when it is pressed.
 */
using UnityEngine;

public class SetLastSelectedLesson : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler {
    public int LastSelectedLesson;

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) {
        SceneDetails.LastSelectedLesson = LastSelectedLesson;
    }
}
