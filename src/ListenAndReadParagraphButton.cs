using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Toggles between blue and orange sprites and asks ListenAndReadLogic to play this paragraph's
/// section of the audio.
/// </summary>
public class ListenAndReadParagraphButton : MonoBehaviour, IPointerDownHandler
{
    bool isBlue = true;
    /// <summary>
    /// The time in the audio at which this button should start playing from
    /// </summary>
    public float startingSecond;
    /// <summary>
    /// The time in the audio at which this button should stop playing
    /// </summary>
    public float endingSecond;
    public ListenAndReadLogic listenAndReadLogic;

    public Sprite Blue;
    public Sprite Orange;

    public float PositionHeightInPercentage;

    public void ParagraphButtonPressed()
    {
        // Flips the colour before playback, so every press, including a second one, reaches
        // PlayASection.
        isBlue = !isBlue;
        if (isBlue)
        {
            GetComponent<Image>().sprite = Blue;
        }
        else 
        {
            GetComponent<Image>().sprite = Orange;
        }
        listenAndReadLogic.PlayASection(this);
    }

    /// <summary>
    /// Resets the toggle state as well as the sprite, so the next press turns the button orange
    /// again.
    /// </summary>
    public void SetButtonColorToBlue()
    {
        isBlue = true;
        GetComponent<Image>().sprite = Blue;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ParagraphButtonPressed();
    }
}
