/*
 * Forwards its ID to the test manager on press. The ID encodes the question and the option
 * together.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PersonalityTestButton : MonoBehaviour, IPointerDownHandler
{
    public PersonalityTestManager manager;
    public int ID;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(manager!=null)
        {
            manager.OptionPressed(ID);
        }
    }
}
