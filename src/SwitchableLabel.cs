using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;


public class SwitchableLabel : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public TMP_Text cardText;
    public int cardID;

    [SerializeField]
    private SwitchLabels_Game manager;

    [SerializeField]
    private GameObject StartHereImage;

    /// <summary>
    /// Clicking any label hands it to the manager and hides the start hint for good, since nothing
    /// here shows it again.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) // generic method that gets triggered, whenever object is clicked
    {
        manager.LabelClicked(this);
        StartHereImage.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData) // generic method that gets triggered, when pointer leaves the object's area of click
    {
        // Child 0 must carry a RawImage; it acts as the hover highlight and is shown only while
        // the pointer is over the label.
        transform.GetChild(0).gameObject.GetComponent<RawImage>().enabled = false;
    }

    public void OnPointerEnter(PointerEventData eventData) // generic method that gets triggered, when pointer enters the object's area of click
    {
        transform.GetChild(0).gameObject.GetComponent<RawImage>().enabled = true;
    }


    /// <summary>
    /// Two labels match only when their cardID values are equal, so each matching pair must be
    /// given the same ID.
    /// </summary>
    public bool CheckMatch(SwitchableLabel otherLabel) // check method feature of each label
    {
        if (cardID == otherLabel.cardID)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Black is the normal text colour; FillColorText switches it to blue.
    /// </summary>
    public void ResetColor()
    {
        cardText.color = Color.black;
            
    }

    public void FillColorText()
    {
        cardText.color = Color.blue;

    }

}
