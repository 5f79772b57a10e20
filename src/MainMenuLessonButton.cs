/*
 * Forwards this button's ID to the panel controller's GoToLesson when pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuLessonButton : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    DKTestMenuAnimation panelTweensController;
    [SerializeField]
    int ID;
     
    public void OnPointerDown(PointerEventData eventData)
    {
        // Pointer id -1 is the left mouse button, so right or middle clicks and touches are
        // ignored.
        if (eventData.pointerId == -1)
        {
            panelTweensController.GoToLesson(ID);
        }
    }
}
