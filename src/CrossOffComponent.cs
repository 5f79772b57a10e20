/*
 * Shows or hides a crossed-off answer by painting its line and correct text Granite or fully
 * transparent, following the toggle state of writeButton. ShowAll reveals the answer whatever the
 * toggle says and turns the button orange. HideIfWasNotSelected hides only answers whose button is
 * not selected, and turns those buttons blue.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CrossOffComponent : MonoBehaviour
{
    public TMP_Text CorrectText;
    public Image CrossOffLine;
    public Color Granite;
    public bool selected;
    public OrangeBlueToggleButton writeButton;

    public void WriteButtonPressed()
    {
        if (writeButton.isSelected)
        {
            CrossOffLine.color = Granite;
            CorrectText.color = Granite;
        }
        else
        {
            CrossOffLine.color = Color.clear;
            CorrectText.color = Color.clear;
        }
    }

    public void ShowAll()
    {
        CrossOffLine.color = Granite;
        CorrectText.color = Granite;
        writeButton.SetButtonColorToOrange();
    }

    public void HideIfWasNotSelected()
    {
        if (!writeButton.isSelected)
        {
            CrossOffLine.color = Color.clear;
            CorrectText.color = Color.clear;
            writeButton.SetButtonColorToBlue();
        }
    }
}
