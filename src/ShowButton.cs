/*
 * Toggles a hidden text on press: selected shows it in blue with an orange icon, unselected makes
 * the text fully transparent and sets the icon to the BlueButton colour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ShowButton : MonoBehaviour, IPointerDownHandler {
    private Color BlueText = new Color(0.0f, 0.4f, 0.8f, 1.0f);
    private Color BlueButton = new Color(0.96f, 0.407f, 0.75f, 1.0f);
    private Color OrangeButton = new Color(0.945f, 0.529f, 0.105f, 1.0f);
    public TMP_Text hiddenText;
    public bool isSelected;
    public Image CrossOff;
    public Image showButtonIcon;

    public void OnPointerDown(PointerEventData eventData) {
        isSelected = !isSelected;

        if (isSelected) {
            showButtonIcon.color = OrangeButton;
            hiddenText.color = BlueText;
        } else {
            showButtonIcon.color = BlueButton;
            hiddenText.color = Color.clear;
        }
    }

    /// <summary>
    /// isSelected is not reset here, so the next press after reactivation flips from whatever state
    /// it was hidden in.
    /// </summary>
    public void Hide() {
        hiddenText.color = Color.clear;
        gameObject.SetActive(false);
    }
}
