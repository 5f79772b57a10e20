/*
 * Shows a capital letter for a drag-and-drop slot in ChangingText, updating it when the slot
 * reports a new selection and when a colour change or reveal is requested.
 */
using UnityEngine;
using TMPro;
//This script is designed to take show the letter of the letter from the dnd slot
public class LetterDisplay : MonoBehaviour
{
    public  DragAndDropSlot mySlot;

    public TMP_Text ChangingText;
    public int offset=0;
    public void Awake()
    {
        // Subscribes in Awake, so mySlot must be assigned before this object wakes.
        mySlot.OnVariableChange += OnValueChange;
    }
    public void ColorChange(Color selectedColor)
    {
        ChangingText.color = selectedColor;


        // A red value of exactly 0 or 1 shows the chosen letter; any other red value shows the
        // correct one. Code 65 is 'A', so selectedID 2 with offset 0 gives 'C'.
        if (selectedColor.r == 0)
        {
            ChangingText.text = char.ConvertFromUtf32(65 + mySlot.selectedID + offset);
        }
        else if (selectedColor.r == 1)
        {
            ChangingText.text = char.ConvertFromUtf32(65 + mySlot.selectedID + offset);
        }
        else
        {
            ChangingText.text = char.ConvertFromUtf32(65 + mySlot.correctID + offset);
        }
    }

    private void OnValueChange(int selectedButton)
    {
        // -1 means nothing is chosen, so the text is cleared.
        if(selectedButton == -1)
        {
            ChangingText.text = string.Empty;
        }
        else
        {
            ChangingText.text = char.ConvertFromUtf32(65 + selectedButton + offset);
        }
    }
    public void ShowCorrect()
    {
        ChangingText.text = char.ConvertFromUtf32(65 + mySlot.correctID + offset);
    }

}
