using TMPro;
using UnityEngine;

/// <summary>
/// Each call to ChangeTheText toggles targetTMP between theNewText and the text it held when the
/// toggle was switched on.
/// </summary>
public class ChangeText : MonoBehaviour
{
    public TMP_Text targetTMP;
    public string theNewText;
    private string originalText;
    public bool isSelected;

    public void ChangeTheText()
    {
        isSelected = !isSelected;
        if (isSelected)
        {
            // The text is captured at selection time, not at start, so any edit made while
            // deselected is what gets restored.
            originalText = targetTMP.text;
            targetTMP.text = theNewText;
        }
        else
        {
            targetTMP.text = originalText;
        }
    }
}
