/*
 * Runs a multiple-choice panel where each team picks one of three answers per question.
 * SetUpButtons must run first: it shows one row of option buttons per team sprite, up to six, and
 * records the team count. SetupForNewQuestion clears every team's choice, fills in the question
 * and answer texts, and moves both button columns to the right of the widest answer. ButtonPressed
 * marks the clicked option, and once every team has chosen it enables the next-question button
 * through TurnOnOrOfNextButton.
 */
using System.Collections.Generic;
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static DalvoRix.DalvoRixManager;



public class DalvoRix_OptionsController : MonoBehaviour
{
    public TMP_Text QuestionTMP;
    public TMP_Text[] AnswersTMP = new TMP_Text[3];
    /// <summary>
    /// Stays -1 until SetUpButtons sets it, and it limits the loops that walk the team rows.
    /// </summary>
    int numberOfTeams = -1;
    /// <summary>
    /// For each team, the sibling index of its chosen option, or -1 when it has not chosen yet; the
    /// six slots match the six rows.
    /// </summary>
    public int[] groupOption = new int[6];
    bool isNextButtonActivated;

    [SerializeField]
    private UIEffect uiEffect;

    [SerializeField]
    private Image NextQuestionImage;

    const int answerPosX = 120;
    const int gap = 44;

    public Texture DefaultTexture;
    public Texture SelectedTexture;

    public void SetUpButtons(List<Sprite> _groupSprites)
    {
        // Hides all six rows in both columns first, so that a smaller team count leaves no rows
        // visible from an earlier setup.
        for (int i = 0; i < 6; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
        }

        numberOfTeams = _groupSprites.Count;

        for (int i = 0; i < numberOfTeams; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            // Column 0 holds the team rows, and each row's icon RawImage sits two levels below the
            // row.
            transform.GetChild(0).GetChild(i).GetChild(0).GetChild(0).GetComponent<RawImage>().texture = _groupSprites[i].texture;

        }

    }

    public void SetupForNewQuestion(SuperMarketQuestion _newQuestion)
    {
        TurnOnOrOfNextButton(false);

        for (int i = 0; i < numberOfTeams; i++)
        {
            // Clears the highlight left from the previous question, using the stored option index
            // before the next loop overwrites it with -1.
            transform.GetChild(1).GetChild(i).GetChild(groupOption[i]).GetComponent<RawImage>().texture = DefaultTexture;
        }

        for (int i = 0; i < groupOption.Length; i++)
        {
            groupOption[i] = -1;
        }

        QuestionTMP.text = _newQuestion.QuestionString;

        for (int i = 0; i < AnswersTMP.Length; i++)
        {
            // Answers must have at least as many entries as AnswersTMP.
            AnswersTMP[i].text = _newQuestion.Answers[i];
        }

        float _maxWidth = 0;
        for (int i = 0; i < AnswersTMP.Length; i++)
        {
            RectTransform _tempRect = AnswersTMP[i].transform as RectTransform;
            // Rebuilding the mesh and layout now makes sizeDelta reflect the new text in this
            // frame instead of the previous text.
            AnswersTMP[i].ForceMeshUpdate();
            LayoutRebuilder.ForceRebuildLayoutImmediate(_tempRect);

            if(_tempRect.sizeDelta.x>_maxWidth)
            {
                _maxWidth = _tempRect.sizeDelta.x;
            }

        }

        // For example, if the widest answer is 300, both columns move to x = 120 + 300 + 44 = 464,
        // and their y stays the same.
        float _posX = answerPosX + _maxWidth + gap;
        (transform.GetChild(0).transform as RectTransform).anchoredPosition = new Vector2(_posX, (transform.GetChild(0).transform as RectTransform).anchoredPosition.y);
        (transform.GetChild(1).transform as RectTransform).anchoredPosition = new Vector2(_posX, (transform.GetChild(1).transform as RectTransform).anchoredPosition.y);
       
        
    }

    public void ButtonPressed(Transform _buttonTransform)
    {
        // The team comes from the row's position and the option from the button's position within
        // the row, so the order in the hierarchy must match the groupOption and answer order.
        int _groupIndex = _buttonTransform.parent.GetSiblingIndex();
        int _optionIndex = _buttonTransform.GetSiblingIndex();

        // Resets all three options in the row, so only one option per team shows SelectedTexture.
        for (int i = 0; i < 3; i++)
        {
            _buttonTransform.parent.GetChild(i).GetComponent<RawImage>().texture = DefaultTexture;
        }

        _buttonTransform.GetComponent<RawImage>().texture = SelectedTexture;

        groupOption[_groupIndex] = _optionIndex;

        // Once the button is on, this check is skipped; only SetupForNewQuestion turns the button
        // off again.
        if (!isNextButtonActivated)
        {
            for (int i = 0; i < numberOfTeams; i++)
            {
                if (groupOption[i] == -1)
                {
                    return;
                }
            }

            TurnOnOrOfNextButton(true);
        }

    
    }

    /// <summary>
    /// effectFactor 0 removes the UIEffect and 1 applies it fully; raycastTarget decides whether
    /// the image can receive clicks.
    /// </summary>
    public void TurnOnOrOfNextButton(bool turnOn)
    {
        if (turnOn)
        {
            uiEffect.effectFactor = 0;
            NextQuestionImage.raycastTarget = true;

            isNextButtonActivated = true;
        }
        else
        {
            uiEffect.effectFactor = 1;
            NextQuestionImage.raycastTarget = false;

            isNextButtonActivated = false;
        }
    }

}
