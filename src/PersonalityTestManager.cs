/*
 * Collects one answer option per question and enables the submit button only when every question
 * has an answer. On submit, it shows a point total with one of three outcome texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class PersonalityTestManager: MonoBehaviour
{
    public RawImage SubmitAnswersButton;
    public GameObject AnswerPanel;
    public TMPro.TMP_Text textAnswer;
    public int NumberOfQuestions = 5;
    public int optionsPerQuestion = 4;
    public string[] Outcomes;
    Color DarkGrey = new Color(0.28f, 0.28f, 0.28f, 1f);
    int[] optionPoints = new int[] {3, 2, 1, 0 };
    [SerializeField]
    int[] answers;

    private void Start()
    {
        answers = new int[NumberOfQuestions];             
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i] = -1;
        }
    }

    /// <summary>
    /// With 4 options per question, ID 9 selects option 1 of question 2. Pressing the already
    /// chosen option clears it and hides the result panel.
    /// </summary>
    public void OptionPressed(int ID)
    {
        int question =ID/ optionsPerQuestion;
        int answerOption = ID%optionsPerQuestion;
        if (answers[question] == answerOption)
        {
            answers[question] = -1;
            AnswerPanel.SetActive(false);
        }
        else
        {
            answers[question] = answerOption;
        }
        CheckSubmitButton();
    }

    void CheckSubmitButton()
    {
        if(!answers.Contains(-1))
        {
            ActivateSubmitButton();
        }
        else
        {
            DeactivateSubmitButton();
        }
    }

    void DeactivateSubmitButton()
    {
        SubmitAnswersButton.raycastTarget = false;
        SubmitAnswersButton.transform.GetChild(0).GetComponent<RawImage>().color = Color.gray;
        textAnswer.color = DarkGrey;
    }

    void ActivateSubmitButton()
    {
        SubmitAnswersButton.raycastTarget = true;
        SubmitAnswersButton.transform.GetChild(0).GetComponent<RawImage>().color = Color.green;
        textAnswer.color = Color.black;
    }

    /// <summary>
    /// Sums the stored option indexes, so with four options each answer adds 0 to 3.
    /// </summary>
    public void SubmitButtonPressed()
    {
        int totalPoints = 0;
        for (int i = 0; i < answers.Length; i++)
        {
            totalPoints += answers[i];
        }
        string answer = CalculateOutcome(totalPoints);
        textAnswer.text = "Total points = "+totalPoints + Environment.NewLine + answer;
        AnswerPanel.SetActive(true);
    }

    string CalculateOutcome(int totalPoints)
    {
        // For five questions the limit is 5 * 3 / 3f = 5. Totals up to 5 give the first outcome,
        // up to 10 the second, and anything above that the third.
        float limit = NumberOfQuestions * 3 / 3f;
        if (totalPoints <= limit)
        {
            return Outcomes[0];
        }
        else if(totalPoints <= 2 * limit)
        {
            return Outcomes[1];
        }
        else
        {
            return Outcomes[2];
        }
    }
}
