/*
 * Drives a stage-by-stage map choice game. Each stage entry supplies a hint, labelled choice
 * buttons, target spots for the person marker, a next-stage index per choice and background
 * positions. InitializeStage writes the hint and rebinds every choice button. A click moves the
 * person, shows feedback, reveals the next-step button on a correct answer and shifts the
 * background. GoToNextStage clears the panel, advances currentStageIndex, shows only the matching
 * mobile image, and then either sets up the next stage or logs a message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TTF_CanYouRescueZoe : MonoBehaviour
{
    [SerializeField] private GameObject panelInformation;
    [SerializeField] private Transform person;
    [SerializeField] private Button NextStepButtons;
    [SerializeField] private List<GameObject> mobilesImages;
    [SerializeField] private RectTransform bgPosition;


    [SerializeField] List<StagesOfTheMapElements> stagesOfTheMapElements = new List<StagesOfTheMapElements>();
    
    private int currentStageIndex = 0;

    /// <summary>
    /// SelectionAndLocationPerson, stringSelectionAndLocationPerson, LocationPerson and NextStages
    /// are all read with the same index i, so each must be at least as long as the button list.
    /// stagePositions is indexed by the next-stage number.
    /// </summary>
    [System.Serializable]
    public struct StagesOfTheMapElements
    {
        public string Hint;
        public List<Button> SelectionAndLocationPerson;
        public List<string> stringSelectionAndLocationPerson;
        public string AnswerWrong;
        public string AnswerCorrect;
        public List<RectTransform> LocationPerson;
        public List<int> NextStages;
        public List<Vector3> stagePositions;
    }

    private void Start()
    {
        InitializeStage(currentStageIndex);

        NextStepButtons.onClick.AddListener(GoToNextStage);
    }

    private void InitializeStage(int stageIndex)
    {
        // Out-of-range indexes, including the one just past the last stage, leave the screen
        // unchanged.
        if (stageIndex < 0 || stageIndex >= stagesOfTheMapElements.Count)
        {
            return;
        }

        StagesOfTheMapElements currentStage = stagesOfTheMapElements[stageIndex];

        // The hint goes in the panel's last child, and the feedback goes in the child before it.
        TMP_Text panelText = panelInformation.transform.GetChild(panelInformation.transform.childCount - 1).GetComponent<TMP_Text>();
        if (panelText != null)
        {
            panelText.text = currentStage.Hint;
        }

        for (int i = 0; i < currentStage.SelectionAndLocationPerson.Count; i++)
        {
            Button button = currentStage.SelectionAndLocationPerson[i];
            string choiceLabel = currentStage.stringSelectionAndLocationPerson[i];
            RectTransform targetLocation = currentStage.LocationPerson[i];

            TMP_Text buttonText = button.GetComponentInChildren<TMP_Text>();
            if (buttonText != null)
            {
                buttonText.text = choiceLabel;
            }

            // Clearing first stops listeners from earlier stages piling up on buttons that are
            // reused across stages.
            button.onClick.RemoveAllListeners();
            int nextStageIndex = currentStage.NextStages[i];

            // The first choice always gets AnswerWrong and every other choice gets AnswerCorrect.
            // For example, with three buttons, index 0 is wrong and indexes 1 and 2 are correct.
            string feedbackText = (i == 0) ? currentStage.AnswerWrong : currentStage.AnswerCorrect;

            button.onClick.AddListener(() => OnSelectionButtonClicked(targetLocation, nextStageIndex, feedbackText));
        }
    }

    private void OnSelectionButtonClicked(Transform targetLocation, int nextStageIndex, string feedbackText)
    {
        if (targetLocation != null && person != null)
        {
            person.localPosition = targetLocation.localPosition;
        }
        
        TMP_Text textFeedback = panelInformation.transform.GetChild(panelInformation.transform.childCount - 2).GetComponent<TMP_Text>();
        if (textFeedback != null)
        {
            textFeedback.text = feedbackText;

        }
        
        // Correctness is judged by comparing text, so if AnswerWrong and AnswerCorrect hold the
        // same string, every click counts as correct.
        if(feedbackText == stagesOfTheMapElements[currentStageIndex].AnswerCorrect)
        {
            NextStepButtons.gameObject.SetActive(true);
        }

        if (nextStageIndex >= 0 && nextStageIndex < stagesOfTheMapElements.Count)
        {
            StagesOfTheMapElements currentStage = stagesOfTheMapElements[currentStageIndex];
            // The position comes from the current stage's stagePositions at nextStageIndex, not
            // from the next stage's own data, and only x and y are used.
            float nextStageX = currentStage.stagePositions[nextStageIndex].x;
            float nextStageY = currentStage.stagePositions[nextStageIndex].y;

            RectTransform bgRectTransform = bgPosition.GetComponent<RectTransform>();
            Vector2 newPosition = bgRectTransform.anchoredPosition;
            newPosition.x = nextStageX;
            newPosition.y = nextStageY;
            bgRectTransform.anchoredPosition = newPosition;
        }
    }

    private void GoToNextStage()
    {
        TMP_Text textFeedback = panelInformation.transform.GetChild(panelInformation.transform.childCount - 2).GetComponent<TMP_Text>();

        if (NextStepButtons.gameObject.activeInHierarchy)
        {
            NextStepButtons.gameObject.SetActive(false);
        }

        if(panelInformation.activeInHierarchy)
        {
            panelInformation.SetActive(false);
        }

        if (textFeedback != null)
        {
            textFeedback.text = null;
        }

        currentStageIndex++;

        if(mobilesImages != null)
        {
            for(int i = 0; i < mobilesImages.Count; i++)
            {
                // Only the image whose index equals the new stage stays active. For example, after
                // advancing to stage 2 only mobilesImages[2] shows, and none shows once the index
                // passes the end of the list.
                mobilesImages[i].SetActive(i == currentStageIndex);
            }
        }

        if (currentStageIndex < stagesOfTheMapElements.Count)
        {
            InitializeStage(currentStageIndex);
            
        }
        else
        {
            Debug.Log("telos");
        }
    }
}
