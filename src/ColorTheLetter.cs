using UnityEngine;
using TMPro;

/// <summary>
/// Highlights one child letter at a time: the previously coloured child is set back to white before
/// child id turns orange.
/// </summary>
public class ColorTheLetter : MonoBehaviour
{
    public Color Orange;
    public int LastPressedLetterID = -1;

    public void ColorIn(int id)
    {
        if (LastPressedLetterID != -1)
        {
            transform.GetChild(LastPressedLetterID).GetComponent<TMP_Text>().color = Color.white;
        }

        LastPressedLetterID = id;
        transform.GetChild(LastPressedLetterID).GetComponent<TMP_Text>().color = Orange;
    }
}
