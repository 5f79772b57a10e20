/*
 * Closes the most recently used pop-up image and marks it hidden with a blue tint.
 */
using UnityEngine;

public class CanvasPopUp : MonoBehaviour
{
    public PopUpImage LastUsedImage;

    public void Awake()
    {
    }

    public void ShutDownPanel()
    {
        LastUsedImage.CloseWindow();
        HidePreviousImage();
    }

    public void HidePreviousImage()
    {
        // Nothing is reset when no image has been used yet.
        if (LastUsedImage != null)
        {
            LastUsedImage.ImageVisible = false;
            LastUsedImage.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.4f, 0.8f, 1);
        }
    }
}
