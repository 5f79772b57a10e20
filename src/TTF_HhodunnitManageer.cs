/*
 * Runs a whodunnit. Page buttons switch between information panels, showing one at a time, and
 * record which panels have been opened. Panel 0 is shown and counted at Start, and the suspect
 * buttons ignore clicks until every panel has been opened. At that point the guide text changes
 * and the suspect buttons are unlocked and animated once. Picking a suspect plays a right or wrong
 * sound, and the correct pick starts the celebration.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TTF_HhodunnitManageer : MonoBehaviour
{
    [SerializeField] private Button[] buttonsPages;
    [SerializeField] private GameObject[] information;
    [SerializeField] private Button[] suspectButtons;
    [SerializeField] private int correctSuspectIndex;
    [SerializeField] private GameObject cluePanel;
    [SerializeField] private GameObject titlePanel;
    [SerializeField] private Button startGame;
    [SerializeField] private GameObject _panel_Particle_System;
    public TMP_Text GameGuideTMP;

    /// <summary>
    /// The panel currently shown; ToggleInformation hides it before showing the next one.
    /// </summary>
    private GameObject currentActiveObject;
    /// <summary>
    /// Parallel to information: an entry becomes true once that panel has been shown.
    /// </summary>
    private bool[] informationOpened;
    /// <summary>
    /// Keeps the unlock step to a single run.
    /// </summary>
    private bool suspectsUnlocked = false;

    private SAMaster saMaster;

    void Start()
    {
        saMaster = GetComponent<SAMaster>();
        startGame.onClick.AddListener(() => { StartingGame(); });
        informationOpened = new bool[information.Length];

        if (information.Length > 0)
        {
            currentActiveObject = information[0];
            currentActiveObject.SetActive(true);
            informationOpened[0] = true;
        }

        for (int i = 0; i < buttonsPages.Length; i++)
        {
            int index = i;
            buttonsPages[i].onClick.AddListener(() => ToggleInformation(index));
            buttonsPages[i].onClick.AddListener(() => StopAudios());
        }

        for (int i = 0; i < suspectButtons.Length; i++)
        {
            int index = i;
            suspectButtons[i].onClick.AddListener(() => CheckSuspect(index));
        }

        SetSuspectButtonsInteractable(false);
    }

    private void StopAudios()
    {
        saMaster.RequestToPlaySASound(null);
    }

    private void StartingGame()
    {
        saMaster.RequestToPlaySASound(null);
        if (!(cluePanel.activeInHierarchy))
        {
            cluePanel.SetActive(true);
            titlePanel.SetActive(false);
            startGame.gameObject.SetActive(false);
        }
    }

    private void ToggleInformation(int index)
    {
        // Pressing the page that is already shown does nothing.
        if (currentActiveObject == information[index])
            return;

        if (currentActiveObject != null)
            currentActiveObject.SetActive(false);

        information[index].SetActive(true);
        currentActiveObject = information[index];
        informationOpened[index] = true;

        // For example, with three panels, panel 0 already counts from Start, so opening panels 1
        // and 2 unlocks the suspects.
        if (!suspectsUnlocked && AllInformationOpened())
        {
            GameGuideTMP.text = "All camera logs have been reviewed, you can now click on one of the suspect's photographs to select the culprit!";
            SetSuspectButtonsInteractable(true);
            PlaySuspectButtonAnimation();
            suspectsUnlocked = true;
        }
    }

    private bool AllInformationOpened()
    {
        foreach (bool opened in informationOpened)
        {
            if (!opened)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Toggles raycastTarget on each button's Image rather than Button.interactable. Locked buttons
    /// keep their normal look, but clicks do not reach them through that Image.
    /// </summary>
    private void SetSuspectButtonsInteractable(bool state)
    {
        foreach (Button btn in suspectButtons)
        {
            Image img = btn.GetComponent<Image>();
            if (img != null)
                img.raycastTarget = state;
        }
    }

    private void PlaySuspectButtonAnimation()
    {
        foreach (Button btn in suspectButtons)
        {
            RectTransform rt = btn.GetComponent<RectTransform>();
            // Cancels earlier tweens on the same RectTransform so scale tweens do not stack.
            LeanTween.cancel(rt);
            // Grows to 1.2 and back once as a single ping-pong.
            LeanTween.scale(rt, new Vector3(1.2f, 1.2f, 1f), 0.5f).setEaseInOutSine().setLoopPingPong(1);

            CanvasGroup cg = btn.GetComponent<CanvasGroup>();
            // A newly added CanvasGroup starts invisible so the button fades in; an existing one
            // fades to 1 from its current alpha.
            if (cg == null)
            {
                cg = btn.gameObject.AddComponent<CanvasGroup>();
                cg.alpha = 0f;
            }
            LeanTween.alphaCanvas(cg, 1f, 0.5f);
        }
    }

    private void CheckSuspect(int index)
    {
        // A wrong pick only plays the failure sound, so the player can pick again.
        SoundManager_static.PlayExerciseResult(index == correctSuspectIndex);

        if (index == correctSuspectIndex)
        {
            // Looks up the scene's CelebrationManager at click time.
            FindFirstObjectByType<CelebrationManager>().BeginCelebration("Well done");
        }
    }
}
