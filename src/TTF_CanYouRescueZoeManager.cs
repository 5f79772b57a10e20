/*
 * Runs the full rescue-map game, with an intro, timed unlocking of choices and a resizable hints
 * panel. button_Begin reveals startHere. startHere shows the mobile and hint button, locks the
 * current stage's choice images, and unlocks them 5 seconds later. A choice click slides the
 * person marker and opens the repositioned information panel with feedback. It then locks either
 * every choice (on a correct answer, also showing the next-step button) or just the clicked one.
 * GoToNextStage closes the panel, collapses the hints panel, advances currentStageIndex and sets
 * up the next stage with the same 5-second unlock, or shows the end title.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class TTF_CanYouRescueZoeManager : MonoBehaviour
{
    [SerializeField] private GameObject panelInformation;
    [SerializeField] private Transform person;
    [SerializeField] private Button NextStepButtons;
    [SerializeField] private List<GameObject> mobilesImages;
    [SerializeField] List<StagesOfTheMapElements> stagesOfTheMapElements = new List<StagesOfTheMapElements>();
    [SerializeField] private GameObject panelHintsButton;
    [SerializeField] private GameObject panels;
    [SerializeField] private GameObject glund;

    /// <summary>
    /// When true, the next hints click expands the panel with the current hint; when false, the
    /// next click collapses it.
    /// </summary>
    private bool isPanelOpen = true;
    private int currentStageIndex = 0;
    [SerializeField] private Button hints;
    [SerializeField] private Button startHere;
    [SerializeField] private TMP_Text tMP_TextHints;
    [SerializeField] private GameObject mobiles;
    [SerializeField] private Button button_Begin;
    [SerializeField] private GameObject titleGame;
    [SerializeField] private GameObject titleEndGame;

    /// <summary>
    /// SelectionAndLocationPerson, LocationPerson and panelInformationPosition are read with the
    /// same index, and NextStages[i] is read when choice i is clicked, so each list must be at
    /// least as long as the button list.
    /// </summary>
    [System.Serializable]
    public struct StagesOfTheMapElements
    {
        public string Hint;
        public List<Button> SelectionAndLocationPerson;
        public List<Vector3> panelInformationPosition;
        public string AnswerWrong;
        public string AnswerCorrect;
        public List<RectTransform> LocationPerson;
        public List<int> NextStages;
    }

    private void Start()
    {
        InitializeStage(currentStageIndex);
        UpdateMobilesImages();
        NextStepButtons.onClick.AddListener(GoToNextStage);
        hints.onClick.AddListener(() => ToggleHintsPanel());
        startHere.onClick.AddListener(startGame);
        button_Begin.onClick.AddListener(beginGame);
    }

    private void beginGame()
    {
        button_Begin.gameObject.SetActive(false);
        titleGame.SetActive(false);
        startHere.gameObject.SetActive(true);
    }

    private void startGame()
    {
        if(!mobiles.activeInHierarchy)
        {
            mobiles.SetActive(true);
            startHere.gameObject.SetActive(false);
        }

        if(!panelHintsButton.activeInHierarchy)
        {
            panelHintsButton.SetActive(true);
        }

        // Turning off raycastTarget makes clicks pass through the choice images without disabling
        // the buttons, until EnableRaycastTargetAfterDelay turns it back on.
        foreach (var button in stagesOfTheMapElements[currentStageIndex].SelectionAndLocationPerson)
        {
            Image buttonImage = button.GetComponent<Image>();
            if (buttonImage != null && buttonImage.raycastTarget)
            {
                buttonImage.raycastTarget = false;
            }
        }

        StartCoroutine(EnableRaycastTargetAfterDelay(5f));
    }

    private System.Collections.IEnumerator EnableRaycastTargetAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Reads currentStageIndex when the wait ends, not when it began, so if the stage changed
        // meanwhile the new stage's buttons are enabled; past the last stage there are none.
        if (currentStageIndex >= stagesOfTheMapElements.Count)
        {
            yield break;
        }
        foreach (var button in stagesOfTheMapElements[currentStageIndex].SelectionAndLocationPerson)
        {
            Image buttonImage = button.GetComponent<Image>();
            if (buttonImage != null)
            {
                buttonImage.raycastTarget = true;
            }
        }
    }

    /// <summary>
    /// The parameter shadows the field of the same name; ToggleHintsPanel passes the field in.
    /// </summary>
    private void HintsGame(int currentStageIndex)
    {
        if (currentStageIndex < 0 || currentStageIndex >= stagesOfTheMapElements.Count)
        {
            return;
        }

        // The panel is first reset to its collapsed size (100 wide at x -863), so
        // AdjustPanelToTextWidth always grows it from that starting point.
        SetPanelPositionAndWidth();

        TMP_Text panelText = panelHintsButton.transform.GetChild(panelHintsButton.transform.childCount - 1).GetComponent<TMP_Text>();
        if (panelText != null)
        {
            panelText.text = stagesOfTheMapElements[currentStageIndex].Hint;

            AdjustPanelToTextWidth(panelText);
        }
    }

    private void ToggleHintsPanel()
    {
        if (isPanelOpen)
        {
            HintsGame(currentStageIndex);
            isPanelOpen = false; 
        }
        else
        {
            // Collapsing clears tMP_TextHints and snaps the panel back to the 100-wide size at x
            // -863.
            tMP_TextHints.text = null;
            SetPanelPositionAndWidth();
            isPanelOpen = true; 
        }
    }

    private void SetPanelPositionAndWidth()
    {
        RectTransform panelRectTransform = panels.GetComponent<RectTransform>();

        if (panelRectTransform != null)
        {
            panelRectTransform.anchoredPosition = new Vector2(-863f, panelRectTransform.anchoredPosition.y);
            panelRectTransform.sizeDelta = new Vector2(100f, panelRectTransform.sizeDelta.y);
        }
    }

    /// <summary>
    /// When the text's preferred width exceeds the panel width, the panel becomes the text width
    /// plus 140 and shifts right by half the growth. For example, with a panel of 100 and text of
    /// 400, extraWidth = 400 + 140 - 100 = 440, the width becomes 540, and x moves from -863 to
    /// -643.
    /// </summary>
    private void AdjustPanelToTextWidth(TMP_Text hintText)
    {
        RectTransform textRectTransform = hintText.GetComponent<RectTransform>();
        RectTransform panelRectTransform = panels.GetComponent<RectTransform>();

        if (textRectTransform != null && panelRectTransform != null)
        {
            float textWidth = hintText.preferredWidth;
            float panelWidth = panelRectTransform.sizeDelta.x;

            if (textWidth > panelWidth)
            {
                float extraWidth = textWidth + 140f - panelWidth;
                panelRectTransform.sizeDelta = new Vector2(panelWidth + extraWidth, panelRectTransform.sizeDelta.y);


                panelRectTransform.anchoredPosition = new Vector2(panelRectTransform.anchoredPosition.x + extraWidth / 2f, panelRectTransform.anchoredPosition.y);
            }
        }
    }

    private void InitializeStage(int stageIndex)
    {
        if (stageIndex < 0 || stageIndex >= stagesOfTheMapElements.Count)
        {
            return;
        }

        StagesOfTheMapElements currentStage = stagesOfTheMapElements[stageIndex];

        // A stage whose button and location counts differ is skipped entirely, and its buttons
        // keep whatever listeners they already had.
        if (currentStage.SelectionAndLocationPerson.Count != currentStage.LocationPerson.Count)
        {
            return;
        }

        for (int i = 0; i < currentStage.SelectionAndLocationPerson.Count; i++)
        {
            Button button = currentStage.SelectionAndLocationPerson[i];
            RectTransform targetLocation = currentStage.LocationPerson[i];
            Vector3 positionToMove = currentStage.panelInformationPosition[i];

            // The for variable i is one variable shared across iterations, so capturing it
            // directly would make every button see the final count; localIndex gives each lambda
            // its own copy.
            int localIndex = i; 
            string localFeedbackText = (localIndex == 0) ? currentStage.AnswerWrong : currentStage.AnswerCorrect;

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // currentStage is a struct copy taken before the loop, and NextStages[localIndex]
                // is read from it only when the button is clicked.
                OnSelectionButtonClicked(button, targetLocation, currentStage.NextStages[localIndex], localFeedbackText, positionToMove);
            });
        }
    }

    private void OnSelectionButtonClicked(Button clickedButton, Transform targetLocation, int nextStageIndex, string feedbackText, Vector3 positionToMove)
    {
        if (targetLocation != null && person != null)
        {
            // The target's localPosition is copied now, and the person slides to it over 0.5
            // seconds.
            StartCoroutine(SmoothMove(person, targetLocation.localPosition, 0.5f));
        }

        UpdatePanelInformationPosition(positionToMove);

        TMP_Text textFeedback = panelInformation.transform.GetChild(panelInformation.transform.childCount - 2).GetComponent<TMP_Text>();
        if (textFeedback != null)
        {
            textFeedback.text = feedbackText;
        }

        // A correct pick locks every choice of the current stage until the next-step button is
        // used. A wrong pick locks only the clicked choice, so the remaining ones can still be
        // tried.
        if (feedbackText == stagesOfTheMapElements[currentStageIndex].AnswerCorrect)
        {
            foreach (var button in stagesOfTheMapElements[currentStageIndex].SelectionAndLocationPerson)
            {
                Image buttonImage = button.GetComponent<Image>();
                if (buttonImage != null && buttonImage.raycastTarget)
                {
                    buttonImage.raycastTarget = false;
                }
            }

            // Opening the feedback panel also clears and collapses any expanded hint.
            if (!panelInformation.activeInHierarchy)
            {
                panelInformation.SetActive(true);
                tMP_TextHints.text = null;
                SetPanelPositionAndWidth();
            }
            NextStepButtons.gameObject.SetActive(true);
        }
        else
        {
            if (!panelInformation.activeInHierarchy)
            {
                panelInformation.SetActive(true);
                tMP_TextHints.text = null;
                SetPanelPositionAndWidth();
            }


            Image clickedButtonImage = clickedButton.GetComponent<Image>();
            if (clickedButtonImage != null && clickedButtonImage.raycastTarget)
            {
                clickedButtonImage.raycastTarget = false;
            }
        }

        // Rebinds the buttons of the stage named by this choice's NextStages entry;
        // currentStageIndex itself changes only in GoToNextStage.
        if (nextStageIndex >= 0 && nextStageIndex < stagesOfTheMapElements.Count)
        {
            InitializeStage(nextStageIndex);
        }
    }

    /// <summary>
    /// Lerps from the start position by elapsed / duration each frame, then snaps to the target,
    /// because the last loop frame stops short of t = 1. For example, a 0.5-second duration at 60
    /// fps gives about 30 steps.
    /// </summary>
    private System.Collections.IEnumerator SmoothMove(Transform objectToMove, Vector3 targetPosition, float duration)
    {
        Vector3 startPosition = objectToMove.localPosition;
        float elapsedTime = 0f;

        while (elapsedTime < duration)
        {
            objectToMove.localPosition = Vector3.Lerp(startPosition, targetPosition, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        objectToMove.localPosition = targetPosition;
    }

    private void GoToNextStage()
    {
        if (NextStepButtons.gameObject.activeInHierarchy)
        {
            NextStepButtons.gameObject.SetActive(false);
        }

        if (panelInformation.activeInHierarchy)
        {
            panelInformation.SetActive(false);
        }
        tMP_TextHints.text = null;
        SetPanelPositionAndWidth();

        // This is the same second-to-last child of panelInformation that OnSelectionButtonClicked
        // writes the feedback into.
        TMP_Text textFeedback = panelInformation.transform.GetChild(panelInformation.transform.childCount - 2).GetComponent<TMP_Text>();
        if (textFeedback != null)
        {
            textFeedback.text = null;
        }

        currentStageIndex++;

            // After the last stage, currentStageIndex equals the stage count, and HintsGame and
            // EnableRaycastTargetAfterDelay return early on that value.
            if (currentStageIndex < stagesOfTheMapElements.Count)
            {
                InitializeStage(currentStageIndex);
                UpdateMobilesImages();
                // The new stage's choice images become clickable again 5 seconds from now.
                StartCoroutine(EnableRaycastTargetAfterDelay(5f));
                return;
            }
            else
            {
                titleEndGame.SetActive(true);
                return;
            }    
    }

    private void UpdateMobilesImages()
    {
        // Shows only the image matching currentStageIndex, then syncs glund with it.
        if (mobilesImages != null && mobilesImages.Count > 0)
        {
            for (int i = 0; i < mobilesImages.Count; i++)
            {
                mobilesImages[i].SetActive(i == currentStageIndex);
            }

            CheckThirdMobileImage();
        }
    }

    /// <summary>
    /// glund is on exactly when mobilesImages[3], the image for stage 3, is active; with fewer than
    /// four images it is always off.
    /// </summary>
    private void CheckThirdMobileImage()
    {
        if (mobilesImages != null && mobilesImages.Count >= 4)
        {
            if (mobilesImages[3].activeSelf)
            {
                glund.SetActive(true); 
            }
            else
            {
                glund.SetActive(false);
            }
        }
        else
        {
            glund.SetActive(false);
        }
    }

    private System.Collections.IEnumerator SmoothScrollbarReset(Scrollbar scrollbar, float targetValue, float duration)
    {
        float startValue = scrollbar.value;
        float elapsedTime = 1f;

        while (elapsedTime < duration)
        {
            scrollbar.value = Mathf.Lerp(startValue, targetValue, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        scrollbar.value = targetValue; 
    }

    /// <summary>
    /// Only the x and y of the stored Vector3 become the panel's anchored position.
    /// </summary>
    private void UpdatePanelInformationPosition(Vector3 position)
    {
        RectTransform panelRectTransform = panelInformation.GetComponent<RectTransform>();
        if (panelRectTransform != null)
        {
            panelRectTransform.anchoredPosition = new Vector2(position.x, position.y);
        }
    }
}
