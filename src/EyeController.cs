using UnityEngine;
using UnityEngine.EventSystems;


public class EyeController : MonoBehaviour, IPointerDownHandler // this script is on eyes of irregular verbs page. It opens and closes the past tenses.
{
    public bool isSelected = true;
    public float multiplier = 1.04f;
    public GameObject target;
    public IrregularVerbsMainToggle irregularVerbsMainToggle;

    /// <summary>
    /// Toggles one eye and tells the page toggle so it can update its overall state.
    /// </summary>
    public void EyeClicked()
    {
        isSelected = !isSelected;
        target.SetActive(isSelected);
        irregularVerbsMainToggle.SingleEyeRequest(this.gameObject.transform, isSelected);
    }

    /// <summary>
    /// Sets the state without reporting back to the page toggle, so bulk changes cause no feedback
    /// loop.
    /// </summary>
    public void ForceOnOrOff(bool isOn)
    {
        isSelected = isOn;
        target.SetActive(isSelected);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        EyeClicked();
    }


}
