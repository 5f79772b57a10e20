/*
 * Clickable answer button: each pointer press flips isSelected, passes its ID to the linked
 * WriteComponent and swaps its RawImage between the Blue and Orange textures.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WriteButton : MonoBehaviour, IPointerDownHandler {
    public int ID;
    public Texture Blue;
    public Texture Orange;
    public WriteComponent writeComponent;
    public bool isSelected;
    public bool isBlue = true;

    public void OnPointerDown(PointerEventData eventData) {
        isSelected = !isSelected;
        if (writeComponent) {
            writeComponent.ButtonPressed(ID);
        }

        isBlue = !isBlue;
        if (isBlue) {
            gameObject.GetComponent<RawImage>().texture = Blue;
        } else {
            gameObject.GetComponent<RawImage>().texture = Orange;
        }
    }

    /// <summary>
    /// Changes only the colour and isBlue; isSelected, which WriteComponent.HideIfWasNotSelected
    /// reads, stays as it is.
    /// </summary>
    public void SetButtonColorToBlue() {
        isBlue = true;
        gameObject.GetComponent<RawImage>().texture = Blue;
    }

    public void SetButtonColorToOrange() {
        isBlue = false;
        gameObject.GetComponent<RawImage>().texture = Orange;
    }

}
