/*
 * On pointer press, asks the BookStep_Manager found at enable time to load the step whose node
 * index stepIndex holds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BookStep_LoadButton : MonoBehaviour, IPointerDownHandler
{
    public int stepIndex;
    private BookStep_Manager panelController;

    public void OnEnable()
    {
        panelController=FindFirstObjectByType<BookStep_Manager>();
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        panelController.LoadBookStep(stepIndex); // Φέρνει το επόμενο βήμα
    }
}
