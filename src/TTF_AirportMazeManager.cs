/*
 * Runs a timed airport maze. For each checkpoint the player answers a card with one of the answer
 * buttons, then picks a direction in that checkpoint's arrow group. A correct card answer marks
 * the checkpoint's highlight and opens its arrow group. A correct arrow plays the next footsteps
 * trail, advances currentCheckpoint and shows the card again, while any wrong pick takes five
 * seconds off the shared time field. The countdown started by StartGame ends in a bad ending when
 * time runs out; once every highlight is marked, the countdown stops, the airplane tween plays and
 * Celebration fires three seconds later. The per-checkpoint arrays are all read with the same
 * checkpoint index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class TTF_AirportMazeManager : MonoBehaviour
{
    [Header("UI References")]
    [SerializeField] private TMP_Text questionText;
    [SerializeField] private TMP_Text timerText;
    /// <summary>
    /// Answer buttons for the card. A button's position in this array is the index compared against
    /// correctAnswerIndexes, and all of them are disabled while a footsteps trail plays.
    /// </summary>
    [SerializeField] private Button[] buttons;
    /// <summary>
    /// One marker per checkpoint. Both the correct card answer and the correct arrow switch it on,
    /// and the marker is scanned to decide whether the maze is finished.
    /// </summary>
    [SerializeField] private GameObject[] buttonHighlights;
    /// <summary>
    /// One arrow group per checkpoint. It is shown after a correct card answer and hidden again
    /// after a correct arrow choice or when time runs out.
    /// </summary>
    [SerializeField] private GameObject[] arrowGroups;
    /// <summary>
    /// For each checkpoint, the position of the correct button among the active Button components
    /// found under that checkpoint's arrow group.
    /// </summary>
    [SerializeField] private int[] correctGroupButtonIndexes;

    [Header("Character")]
    [SerializeField] private GameObject[] footstepsParents;
    [SerializeField] private AudioClip footstepsClip;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private RawImage airplaneImage;

    [Header("Start Game")]
    [SerializeField] private Button startGameButton;
    [SerializeField] private GameObject panelInformation;
    [SerializeField] private GameObject cardPanel;
    [SerializeField] private GameObject timePanel;
    public CelebrationManager celebrationManager;

    // Questions and answers
    private int[] correctAnswerIndexes = new int[] { 3, 4, 0, 2, 1 };
    /// <summary>
    /// Kept so the countdown can be stopped on success; it is set to null when time runs out.
    /// </summary>
    private IEnumerator CountdownTimerCoroutine;

    [Header("Audio Game")]
    private SAMaster saMaster;

    /// <summary>
    /// Created once and yielded on every tick, so the countdown does not allocate a new wait each
    /// second.
    /// </summary>
    private WaitForSeconds oneSec = new WaitForSeconds(1f);



    private int leanID;
    private int currentCheckpoint = 0;
    /// <summary>
    /// Seconds left, shared by the countdown and by the five-second penalties for wrong answers.
    /// </summary>
    private float time;

    public Scrollbar myScrollbar;

    void Start()
    {
        saMaster = GetComponent<SAMaster>();
        startGameButton.onClick.AddListener(() => { StartGame(); });
        // Runs before the game starts, so the question label already reads Checkpoint 1.
        SetupCheckpoint();

        // Hides every trail and each of its steps so the steps can later be revealed one at a
        // time.
        foreach (GameObject footsteps in footstepsParents)
        {
            footsteps.SetActive(false);
            foreach (Transform child in footsteps.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            // Copies the loop counter so each listener keeps its own index; otherwise every lambda
            // would share the for variable and see buttons.Length.
            int index = i;
            buttons[i].onClick.AddListener(() => { OnAnswerSelected(index); });
        }

        if (footstepsParents.Length > 0 && footstepsParents[0] != null)
        {
            StartCoroutine(ShowFootstepsOneByOne(footstepsParents[0]));
        }
    }

    private void StartGame()
    {
        saMaster.RequestToPlaySASound(null);
        cardPanel.SetActive(true);
        timePanel.SetActive(true);
        startGameButton.gameObject.SetActive(false);
        panelInformation.SetActive(false);
        // 240 seconds shows as 4:00 on the first tick.
        CountdownTimerCoroutine = CountdownTimer_coroutine(240);
        StartCoroutine(CountdownTimerCoroutine);

        // Scrolls the view back to 0 over half a second by tweening the scrollbar value.
        LeanTween.value(myScrollbar.gameObject, myScrollbar.value, 0f, 0.5f)
            .setEase(LeanTweenType.linear)
            .setOnUpdate((float value) =>
            {
                myScrollbar.value = value;
            });

    }


    /// <summary>
    /// A checkpoint counts as passed when its highlight's first child is active, or the highlight
    /// itself when it has no children; the same test is repeated in the direction handler.
    /// </summary>
    private void SetupCheckpoint()
    {
        bool allCheckpointsPassed = true;
        foreach (var buttonHighlight in buttonHighlights)
        {
            if (buttonHighlight.transform.childCount > 0)
            {
                if (!buttonHighlight.transform.GetChild(0).gameObject.activeSelf)
                {
                    allCheckpointsPassed = false;
                    break;
                }
            }
            else
            {
                if (!buttonHighlight.activeSelf)
                {
                    allCheckpointsPassed = false;
                    break;
                }
            }
        }

        // When no unmarked highlight remains the airplane flies. Otherwise the label shows the
        // 1-based number, e.g. currentCheckpoint 2 reads Checkpoint 3.
        if (allCheckpointsPassed)
        {
            AirplaneAnimation();
        }
        else if (currentCheckpoint < arrowGroups.Length)
        {
            questionText.text = "Checkpoint " + (currentCheckpoint + 1);
        }
    }

    private void OnAnswerSelected(int index)
    {
        if (index == correctAnswerIndexes[currentCheckpoint])
        {
            LeanTween.cancel(leanID);
            // Cancels the tween stored in leanID and restores the highlight's normal scale before
            // marking it.
            buttonHighlights[currentCheckpoint].transform.localScale = Vector3.one;

            SoundManager_static.PlayExerciseResult(true);

            if (buttonHighlights[currentCheckpoint].transform.childCount > 0)
            {
                buttonHighlights[currentCheckpoint].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                buttonHighlights[currentCheckpoint].SetActive(true);
            }

            // The group must be active before SetupGroupButtons, because GetComponentsInChildren
            // skips components on inactive objects and would find no buttons.
            ShowArrowGroup(currentCheckpoint);
            SetupGroupButtons(currentCheckpoint);

            if (cardPanel != null)
            {
                // Hides the card so the arrow group is the next thing to answer;
                // PlayFootstepsAndAdvance shows the card again.
                cardPanel.SetActive(false);
            }
        }
        else
        {
            // Penalty of five seconds, clamped at zero; for example, 3 seconds left becomes 0.
            time = Mathf.Max(0f, time - 5f);
            // The countdown only redraws at the start of each tick and ends without redrawing once
            // it subtracts from zero, so the zero has to be written here.
            if (time == 0f)
            {
                timerText.text = "Time : 0:00";
            }
            SoundManager_static.PlayExerciseResult(false);
        }
    }

    private void ShowArrowGroup(int checkpointIndex)
    {
        foreach (var group in arrowGroups)
        {
            group.SetActive(false);
        }

        if (checkpointIndex >= 0 && checkpointIndex < arrowGroups.Length)
        {
            arrowGroups[checkpointIndex].SetActive(true);
        }
    }

    private void SetupGroupButtons(int groupIndex)
    {
        if (groupIndex < 0 || groupIndex >= arrowGroups.Length) return;

        // Buttons come back in hierarchy order under the group, which is the order
        // correctGroupButtonIndexes refers to.
        Button[] buttonsInGroup = arrowGroups[groupIndex].GetComponentsInChildren<Button>();
        for (int i = 0; i < buttonsInGroup.Length; i++)
        {
            int buttonIndex = i;
            // Clearing first keeps a single handler per button when the same group is set up
            // again.
            buttonsInGroup[i].onClick.RemoveAllListeners();
            buttonsInGroup[i].onClick.AddListener(() => { OnGroupButtonSelected(groupIndex, buttonIndex); });
        }
    }

    private void OnGroupButtonSelected(int groupIndex, int buttonIndex)
    {
        if (buttonIndex == correctGroupButtonIndexes[groupIndex])
        {
            SoundManager_static.PlayExerciseResult(true);

            // Sets the same marker the card answer already set, so the scan below sees this
            // checkpoint as passed.
            if (buttonHighlights[groupIndex].transform.childCount > 0)
            {
                buttonHighlights[groupIndex].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                buttonHighlights[groupIndex].SetActive(true);
            }

            if (groupIndex >= 0 && groupIndex < arrowGroups.Length)
            {
                arrowGroups[groupIndex].SetActive(false);
            }

            // Any unmarked highlight means more checkpoints remain.
            bool allCheckpointsPassed = true;
            foreach (var buttonHighlight in buttonHighlights)
            {
                if (buttonHighlight.transform.childCount > 0)
                {
                    if (!buttonHighlight.transform.GetChild(0).gameObject.activeSelf)
                    {
                        allCheckpointsPassed = false;
                        break;
                    }
                }
                else
                {
                    if (!buttonHighlight.activeSelf)
                    {
                        allCheckpointsPassed = false;
                        break;
                    }
                }
            }

            if (allCheckpointsPassed)
            {
                // AirplaneAnimation schedules the celebration 3 seconds later, so the countdown stops now.
                StopCoroutine(CountdownTimerCoroutine);
                AirplaneAnimation();
            }
            else
            {
                // Runs as a coroutine so the answer buttons stay locked until the next trail
                // finishes.
                StartCoroutine(PlayFootstepsAndAdvance());
            }
        }
        else
        {
            SoundManager_static.PlayExerciseResult(false);
            time = Mathf.Max(0f, time - 5f);
            if (time == 0f)
            {
                timerText.text = "Time : 0:00";
            }
        }
    }

    /// <summary>
    /// Reveals every step of a trail at a fixed pace of 0.1 seconds, with no sound or fading.
    /// </summary>
    private IEnumerator ShowFootstepsOneByOne(GameObject parent)
    {
        parent.SetActive(true);
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            parent.transform.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Increments the checkpoint before SetupCheckpoint so the label shows the new number. If no
    /// trail exists for that index, it goes straight to setup, reopens the card and unlocks the
    /// buttons.
    /// </summary>
    private IEnumerator PlayFootstepsAndAdvance()
    {
        SetButtonsInteractable(false);
        DeactivateAllFootstepsParents();

        currentCheckpoint++;

        if (currentCheckpoint < footstepsParents.Length)
        {
            footstepsParents[currentCheckpoint].SetActive(true);
            yield return StartCoroutine(PlayFootstepsOneByOne(footstepsParents[currentCheckpoint], 0.05f));
        }

        SetupCheckpoint();
        cardPanel.SetActive(true);
        SetButtonsInteractable(true);
    }

    private void SetButtonsInteractable(bool interactable)
    {
        foreach (Button button in buttons)
        {
            button.interactable = interactable;
        }
    }

    private void DeactivateAllFootstepsParents()
    {
        foreach (GameObject parent in footstepsParents)
        {
            if (parent != null)
            {
                parent.SetActive(false);
                foreach (Transform child in parent.transform)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fades alpha from its current value toward 0.1. Lerp clamps the ratio, so when elapsed
    /// overshoots duration the alpha still lands at 0.1.
    /// </summary>
    private IEnumerator FadeOutRawImage(RawImage img, float duration)
    {
        Color c = img.color;
        float startAlpha = c.a;
        float elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            c.a = Mathf.Lerp(startAlpha, 0.1f, elapsed / duration);
            img.color = c;
            yield return null;
        }

        // The alpha is left at 0.3 on the now hidden image, so if the image is shown again it
        // appears at that opacity.
        c.a = 0.3f;
        img.color = c;
        img.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loops the footsteps clip at pitch 1.7 while stepping through a trail. Each step after the
    /// first waits for the previous step's 0.4-second fade, then appears and waits delay; five
    /// steps with delay 0.05 take about 4 × 0.4 + 5 × 0.05 = 1.85 seconds.
    /// </summary>
    private IEnumerator PlayFootstepsOneByOne(GameObject parent, float delay = 0.2f)
    {
        audioSource.pitch = 1.7f;

        if (audioSource != null && footstepsClip != null)
        {
            audioSource.clip = footstepsClip;
            audioSource.loop = true;
            audioSource.Play();
        }

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (i > 0)
            {
                RawImage prevImg = parent.transform.GetChild(i - 1).GetComponent<RawImage>();
                if (prevImg != null)
                {
                    yield return StartCoroutine(FadeOutRawImage(prevImg, 0.4f));
                }
            }

            parent.transform.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(delay);
        }

        if (audioSource != null)
        {
            audioSource.Stop();
        }
        audioSource.pitch = 1.0f;
    }

    /// <summary>
    /// Counts down whole seconds: each tick shows minutes and seconds, waits one second and
    /// subtracts one. The body runs at least once, and the loop ends once time is no longer
    /// positive.
    /// </summary>
    private IEnumerator CountdownTimer_coroutine(float seconds)
    {
        time = seconds;
        do
        {
            // For example, 125 seconds gives FloorToInt(125 / 60) = 2 and 125 % 60 = 5, shown as
            // Time : 2:05.
            float minutes = Mathf.FloorToInt(time / 60);
            float timer_seconds = Mathf.FloorToInt(time % 60);
            timerText.text = string.Format("Time : {0}:{1:00}", minutes, timer_seconds);

            yield return oneSec;
            time -= 1;
        }
        while (time > 0);

        // Hides any open arrow group so no direction can be picked once the bad ending starts.
        foreach (var group in arrowGroups)
        {
            if (group.activeSelf)
                group.SetActive(false);
        }

        celebrationManager._characterSelection = 1;
        celebrationManager.BadEnding("Time's up! You missed your flight.");

        CountdownTimerCoroutine = null;
    }

    /// <summary>
    /// Places the airplane at x 237 and moves it to x 1061 at a fixed y of 647 over 4 seconds. Its
    /// scale pulses between 1 and 1.5 every second with no loop limit, and Celebration is invoked
    /// by name after 3 seconds, before the flight ends.
    /// </summary>
    void AirplaneAnimation()
    {
        float start = 237f;
        float target = 1061f;

        Invoke("Celebration", 3);
        airplaneImage.rectTransform.anchoredPosition = new Vector2(start, 647f);

        LeanTween.move(airplaneImage.rectTransform,
                       new Vector2(target, 647f),
                       4f)
                       .setEase(LeanTweenType.easeInOutSine);

        airplaneImage.transform.localScale = Vector3.one;
        LeanTween.scale(airplaneImage.rectTransform,
                        new Vector3(1.5f, 1.5f, 1f),
                        1f)
                        .setEase(LeanTweenType.easeInOutQuad)
                        .setLoopPingPong();
    }

    /// <summary>
    /// Disables the answer buttons, stops the countdown and hides the card before starting the
    /// success ending.
    /// </summary>
    private void Celebration()
    {
        foreach (Button button in buttons)
        {
            button.interactable = false;
        }
        StopCoroutine(CountdownTimerCoroutine);
        celebrationManager._characterSelection = 0;
        celebrationManager.BeginCelebration("Great job! You boarded your flight to Paris!");
        cardPanel.SetActive(false);
    }
}
