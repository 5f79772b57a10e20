/*
 * Handles two groups of color swatches, one for the text and one for its frame. Each click
 * outlines the chosen swatch in black, clears the previous one and passes the swatch's ColorValue
 * color to drawTextController.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TextColorSelected : MonoBehaviour
{
    public DrawTextController drawTextController;

    /// <summary>
    /// Both must hold a swatch before the first click, since each handler clears it first.
    /// </summary>
    public GameObject LastSelectedTextColor ;
    public GameObject LastSelectedFrameColor ;

    public void PassTheColorToTheTextControlller(Transform button)
    {
        LastSelectedTextColor.GetComponent<Image>().color = Color.clear ;
        button.GetComponent<Image>().color = Color.black ;
        drawTextController.PassColor(button.GetComponent<ColorValue>().myColor) ;

        LastSelectedTextColor = button.gameObject ;
    }

    public void PassTheColorToTheTextBackground(Transform button)
    {
        LastSelectedFrameColor.GetComponent<Image>().color = Color.clear ;
        button.GetComponent<Image>().color = Color.black ;
        drawTextController.ColorTheFrame(button.GetComponent<ColorValue>().myColor) ;

        LastSelectedFrameColor = button.gameObject ;
    }
}
