using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reports its position among its siblings as the selected option, so the order of the buttons in
/// the hierarchy decides the option numbers.
/// </summary>
public class OptionButton : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// This is the reference to the Object that will receive the actual Event.
    /// </summary>
    public GameObject controller;

    /// <summary>
    /// On Pointer Click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        int number = transform.GetSiblingIndex();

        // Clicks are ignored if the controller has no IOptionReceiver.
        IOptionReceiver receiver = controller.GetComponent<IOptionReceiver>();
        if (receiver != null)
        {
            receiver.ReceiveSelectedOption(number);
        }
    }
}
