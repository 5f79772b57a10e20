/*
 * Forwards a pointer press to the AlternativeButtonController, when one is assigned, by invoking
 * its VideoButtonPressed method by name after a two-second delay.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NotifyAlternativeVideoButtonController : MonoBehaviour, IPointerDownHandler

{
    internal AlternativeButtonController alternativeButtonController;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (alternativeButtonController != null)
        {
            alternativeButtonController.Invoke("VideoButtonPressed",2);
        }
    }

}
