/*
 * Runs a clue hunt. After the start button hides the intro, pressing each assigned button shows
 * its target object and hides the button itself. Once the number of distinct pressed buttons
 * reaches the number of pairs, the scroll content grows, a second part opens and the scrollbar is
 * tweened to 0. When the timer ends the escaped panel is shown, and CrimeSolved shows the caught
 * panel and stops the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TTF_CanYouDecoDeTheMess : MonoBehaviour, ITimerEnded
{
    [Header("Assign Buttons and Their Target Objects")]
    [SerializeField] private List<TTF_ButtonObjectPair> buttonObjectPairs;
    [SerializeField] private GameObject secondPart;

    [SerializeField] private RectTransform contentContainer;
    [SerializeField] private Scrollbar scrollbar;
    private bool alreadyCompleted = false;
    [SerializeField] private GameObject introPanel;
    [SerializeField] private GameObject cluesPanel;
    [SerializeField] private Button startGameButton;

    public GameObject ThievesCaughtPanel;
    public GameObject ThievesEscapedPanel;
    public CountdownTimer timerScript;
    private void StartGame()
    {
        introPanel.SetActive(false);
        cluesPanel.SetActive(true);
        startGameButton.gameObject.SetActive(false);
    }
    private void Start()
    {
        startGameButton.onClick.AddListener(() => { StartGame(); });
        foreach (var pair in buttonObjectPairs)
        {
            var capturedPair = pair;
            capturedPair.button.onClick.AddListener(() => OnButtonPressed(capturedPair));
        }
    }

    /// <summary>
    /// Counts each button once, so completion depends on how many different buttons have been
    /// pressed.
    /// </summary>
    private HashSet<Button> buttonsPressed = new HashSet<Button>();
    private void OnButtonPressed(TTF_ButtonObjectPair pair)
    {
        SoundManager_static.PlayExerciseResult(true);

        if (pair.targetObject != null)
        {
            pair.targetObject.SetActive(true);
        }

        pair.button.gameObject.SetActive(false);
        buttonsPressed.Add(pair.button);

        // alreadyCompleted keeps the expansion to a single run even if more presses follow.
        if (!alreadyCompleted && buttonsPressed.Count >= buttonObjectPairs.Count)
        {
            alreadyCompleted = true;
            // Enlarges the scrollable content to 1920 by 2744 before showing the second part.
            contentContainer.sizeDelta = new Vector2(1920, 2744f);
            secondPart.SetActive(true);
            // Scrolls to 0 over half a second with an ease-out-circ curve.
            LeanTween.value(scrollbar.value, 0, 0.5f)
    .setEaseOutCirc()
    .setOnUpdate((float val) =>
    {
        scrollbar.value = val;
    });
        }


    }


    public void CrimeSolved()
    {
        ThievesCaughtPanel.SetActive(true);
        timerScript.StopTimer();
    }

    public void TimerHasEnded()
    {
        ThievesEscapedPanel.SetActive(true);
    }
}
