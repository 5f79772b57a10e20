/*
 * A single letter slot. It holds the player's chosen letter, reports selection and letter changes
 * to the logic and to its group, and can temporarily display the correct letter. Its answer is
 * read at Awake from the second child's text as a 1-based position in the decoder.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class NumbersToLetters_Cell : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    internal NumbersToLettersLogic logic;
    internal NumbersToLettersComponent component;
    internal TMPro.TMP_Text letterSelectedTMP;
    /// <summary>
    /// Zero-based index into CharsInDecoder, so a second child reading "3" gives 2. int.Parse
    /// throws if that text is not an integer.
    /// </summary>
    int correctIndex;
    /// <summary>
    /// The player's letter, where '\0' means empty. RevertFromCorrect rebuilds the shown text from
    /// this value.
    /// </summary>
    char selectedChar;
    internal RawImage myImage;
    [HideInInspector]
    public bool isSelected;

    public void Awake()
    {
        myImage = transform.GetComponent<RawImage>();
        letterSelectedTMP = transform.GetChild(0).GetComponent<TMPro.TMP_Text>();
        correctIndex = int.Parse(transform.GetChild(1).GetComponent<TMPro.TMP_Text>().text) - 1;
    }
    /// <summary>
    /// Toggles selection. Selecting also clears the letter, so tapping a filled cell erases it and
    /// can turn the group's check button off again.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        print("hello");
        isSelected = !isSelected;
        LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.4f).setEasePunch();
        print("hello2");
        if (isSelected)
        {
            myImage.color = Color.cyan;
            logic.LettersCellSelected(this);
            ClearEntry();
        }
        else
        {
            myImage.color = Color.white;
            logic.LettersCellDeselected();
        }
        print("hello3");
    }

    private void ClearEntry()
    {
        selectedChar = '\0';
        letterSelectedTMP.text = string.Empty;
        component.CheckIfCheckButtonShouldBeOnOrNot();
    }

    /// <summary>
    /// Compares the first character of the shown text with the decoder letter at correctIndex. It
    /// needs non-empty text, because text[0] throws on an empty string.
    /// </summary>
    internal bool isCorrect()
    {
        print(logic.CharsInDecoder[correctIndex]);
        print(letterSelectedTMP.text[0]);
        if (logic.CharsInDecoder[this.correctIndex] == letterSelectedTMP.text[0])
        {      
            return true;
        }
        print(this.gameObject.name+"is wrong");
        return false;
    }    

    internal void SetChar(char c)
    {
        selectedChar = c;
        letterSelectedTMP.text = c.ToString();
        component.CheckIfCheckButtonShouldBeOnOrNot();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isSelected)
        {
            return;
        }
        transform.localScale = Vector3.one * 1.04f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isSelected)
        {
            return;
        }
        transform.localScale = Vector3.one;
    }

    internal void Deselect()
    {
        myImage.color = Color.white;
        transform.localScale = Vector3.one;
        isSelected = false;
    }

    internal void Selected()
    {
        myImage.color = Color.cyan;
        isSelected = true;
        LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.4f).setEasePunch();
    }

    internal void Dissable()
    {
        myImage.raycastTarget = false;
    }

    internal void Enable()
    {
        myImage.raycastTarget = true;
    }
    
    internal bool DoesTheTMPHaveAValue()
    {
        if(letterSelectedTMP.text.Length > 0)
        {
            print(letterSelectedTMP.text.Length);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the answer without touching selectedChar and blocks clicks until RevertFromCorrect
    /// runs.
    /// </summary>
    internal void SetCorrect()
    {
        letterSelectedTMP.text = logic.CharsInDecoder[correctIndex].ToString();
        myImage.raycastTarget = false;
    }

    internal void RevertFromCorrect()
    {
        letterSelectedTMP.text = selectedChar == '\0' ? string.Empty : selectedChar.ToString();
        myImage.raycastTarget = true;
    }
}
