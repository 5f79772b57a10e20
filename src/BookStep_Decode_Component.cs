using TMPro;
using UnityEngine;

/// <summary>
/// One coded word of a decode step: the player types the decoded word into the input field. A
/// check locks the field and colours the answer green or red; show-correct puts the right word in
/// its place, and the player's own answer comes back on the next check or revert.
/// </summary>
public class BookStep_Decode_Component : MonoBehaviour
{
    [SerializeField] private TMP_InputField inputField;
    [SerializeField] private string correctAnswer;

    private Color correctColor = new Color(0f, 0.4f, 0.17f, 1f);
    private string playerAnswer;
    private bool isShowingCorrect;

    /// <summary>
    /// The comparison trims the input and ignores case, as in BookStep_FindTheKeyword.
    /// </summary>
    public bool IsItCorrect()
    {
        RestorePlayerAnswer();

        bool isCorrect = inputField.text.Trim().ToUpper() == correctAnswer.Trim().ToUpper();

        inputField.interactable = false;
        inputField.textComponent.color = isCorrect ? correctColor : Color.red;

        return isCorrect;
    }

    public void RevertCheck()
    {
        RestorePlayerAnswer();

        inputField.interactable = true;
        inputField.textComponent.color = Color.black;
    }

    public void ShowCorrect()
    {
        if (!isShowingCorrect)
        {
            playerAnswer = inputField.text;
            isShowingCorrect = true;
        }

        inputField.text = correctAnswer;
        inputField.interactable = false;
        inputField.textComponent.color = correctColor;
    }

    private void RestorePlayerAnswer()
    {
        if (isShowingCorrect)
        {
            inputField.text = playerAnswer;
            isShowingCorrect = false;
        }
    }
}
