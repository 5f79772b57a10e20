/*
 * Runs a two-phase find game. Danger spots and kit items report presses through OnDangerClicked
 * and OnKitItemClicked, and each press lowers a counter taken from the child count of its parent
 * at Start. UpdateUI refreshes both counter texts after every change. The first time the danger
 * count hits zero, it swaps the counters, turns on kit item raycasts, shows the find-all prompt
 * and fills the progress bar. When both counts reach zero, the celebration starts. The start
 * button hides the intro and shows the dangers prompt; each prompt's OK button shrinks and hides
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class TTF_SafetyFirst : MonoBehaviour
{
    [Header("Kit Items")]
    [SerializeField] private Transform kitItemsParent;
    [SerializeField] private TMP_Text kitCountText;

    [Header("Danger Spots")]
    [SerializeField] private Transform dangerSpotsParent;
    [SerializeField] private TMP_Text dangerCountText;

    /// <summary>
    /// Each counter is set to its parent's child count in Start and only goes down. If a parent is
    /// missing, its counter stays 0.
    /// </summary>
    private int kitRemaining;
    private int dangerRemaining;

    [Header("Fill Settings")]
    [SerializeField] private float fillDuration = 0.6f;

    [Header("SAMaster Settings")]
    private SAMaster saMaster;

    [Header("Start Game")]
    [SerializeField] private GameObject panelGame;
    [Header("Start Game")]
    [SerializeField] private GameObject intropanel;
    [SerializeField] private Button startGame;
    [SerializeField] private GameObject[] CountTexts;

    [SerializeField] private GameObject findTheDangers;
    [SerializeField] private GameObject nowFindAllTheItems;
    /// <summary>
    /// Makes sure the switch to the kit item phase runs only once.
    /// </summary>
    private bool hasShownNowFindAll = false;

    [SerializeField] private Button okFind;
    [SerializeField] private Button oknowFindAllTheItems;

    // Animate the “find all items” panel
    private void ShowNowFindAllTheItems()
    {
        panelGame.SetActive(true);

        nowFindAllTheItems.SetActive(true);
        nowFindAllTheItems.transform.localScale = Vector3.zero;
        // Grows from zero to a flattened scale with an overshoot ease. The same target scale is
        // used for both prompts.
        LeanTween.scale(nowFindAllTheItems, new Vector3(1f, 0.2125f, 1f), 0.6f).setEaseOutBack();

        // The listener is replaced rather than added, so repeated showings do not stack handlers.
        oknowFindAllTheItems.onClick.RemoveAllListeners();
        oknowFindAllTheItems.onClick.AddListener(HideNowFindAllTheItems);
    }

    // Hide the “find all items” panel
    private void HideNowFindAllTheItems()
    {
        if (panelGame != null)
        {
            panelGame.SetActive(false);
        }

        // The panel is deactivated only after the shrink finishes, so the tween stays visible.
        LeanTween.scale(nowFindAllTheItems, Vector3.zero, 0.6f)
        .setEaseInBack()
             .setOnComplete(() =>
             {
                 nowFindAllTheItems.SetActive(false);
             });
    }

    private void ShowFindTheDangers()
    {
        findTheDangers.SetActive(true);
        findTheDangers.transform.localScale = Vector3.zero;
        LeanTween.scale(findTheDangers, new Vector3(1f, 0.2125f, 1f), 0.6f).setEaseOutBack();

        okFind.onClick.RemoveAllListeners();
        okFind.onClick.AddListener(HideFindTheDangers);
    }

    private void HideFindTheDangers()
    {
        if(panelGame != null)
        {
            panelGame.SetActive(false);
        }

        LeanTween.scale(findTheDangers, Vector3.zero, 0.6f)
        .setEaseInBack()
             .setOnComplete(() =>
             {
                 findTheDangers.SetActive(false);

             });
    }

    /// <summary>
    /// Music is stopped both before and after the SA request.
    /// </summary>
    public void SaMasterStopAudio()
    {
        SoundManager_static.StopMusic();
        if (saMaster != null)
        {
            saMaster.RequestToPlaySASound(null);
        }
        else
        {
            Debug.LogWarning("saMaster is null");
        }
        SoundManager_static.StopMusic();
    }

    public void StartGameButtonPressed()
    {
        intropanel.gameObject.SetActive(false);
        startGame.gameObject.SetActive(false);
        for (int i = 0; i < CountTexts.Length; i++)
        {
            // index 1 represents the “next” step UI – keep it hidden while the
            // game is idle so it only appears when the player finishes the finds
            if (i == 1)
            {
                CountTexts[i].SetActive(false);
            }
            else
            {
                CountTexts[i].SetActive(true);
            }
        }

        ShowFindTheDangers();
    }

    /// <summary>
    /// UpdateUI runs right away. So if the danger parent has no children, the find-all phase starts
    /// at once, and if both parents are empty, the celebration starts too.
    /// </summary>
    void Start()
    {
        saMaster = GetComponent<SAMaster>();

        if (kitItemsParent != null)
            kitRemaining = kitItemsParent.childCount;

        if (dangerSpotsParent != null)
            dangerRemaining = dangerSpotsParent.childCount;

        UpdateUI();
    }

    public void OnKitItemClicked(Image fillImage)
    {
        // Once the counter reaches zero, further presses do nothing, so it cannot go negative.
        if (kitRemaining <= 0 || fillImage == null) return;

        SoundManager_static.PlaySound(snatch, false);
        StartCoroutine(FillImage(fillImage));

        kitRemaining--;
        UpdateUI();
    }

    public void OnDangerClicked(Image image)
    {
        if (dangerRemaining <= 0 || image == null) return;

        SoundManager_static.PlaySound(fingerSnap, false);
        // The image grows to full scale with an elastic ease, so it should start smaller than
        // that.
        LeanTween.scale(image.gameObject, Vector3.one, 0.8f).setEaseOutElastic();
        dangerRemaining--;
        UpdateUI();
    }

    public AudioClip fingerSnap;
    public AudioClip snatch;
    public CelebrationManager celebrationManager;
    
    /// <summary>
    /// Raises fillAmount from 0 to 1 over fillDuration seconds. For example, with 0.6 s, 0.3 s in
    /// gives 0.5. If fillDuration is zero or less, the loop is skipped and the fill jumps straight
    /// to 1.
    /// </summary>
    private IEnumerator FillImage(Image image)
    {
        image.fillAmount = 0f;
        float elapsed = 0f;

        while (elapsed < fillDuration)
        {
            elapsed += Time.deltaTime;
            image.fillAmount = Mathf.Clamp01(elapsed / fillDuration);
            yield return null;
        }

        // Setting the last frame to exactly 1 fixes any shortfall left by the frame timing.
        image.fillAmount = 1f;
    }
    // Scrollbar showing the progress (0 to 1)
    [SerializeField] private Scrollbar progressScrollbar;

    private void UpdateUI()
    {
        if (kitCountText != null)
            kitCountText.text = "Kit Items Remaining: " + kitRemaining;

        if (dangerCountText != null)
            dangerCountText.text = "Dangers Remaining: " + dangerRemaining;

        // After the user finishes the danger finds, the next UI state should be
        // the "find all kit items" prompt. We assume the danger UI is at index 0
        // and the find-all UI is index 1 (swap if your order differs).
        if (dangerRemaining == 0 && !hasShownNowFindAll)
        {
            hasShownNowFindAll = true;

            // hide danger counter and display the find-all counter
            CountTexts[0].SetActive(false);
            CountTexts[1].SetActive(true);

            // ensure the kit items can be clicked during this phase
            for (int i = 0; i < kitItemsParent.childCount; i++)
            {
                Image img = kitItemsParent.GetChild(i).GetComponent<Image>();
                if (img != null)
                    img.raycastTarget = true;
            }

            ShowNowFindAllTheItems();
            if (progressScrollbar != null)
            {
                float start = progressScrollbar.value;
                // Tweens the bar from its current value up to 1 over 0.8 s.
                LeanTween.value(progressScrollbar.gameObject, start, 1f, 0.8f)
                    .setEaseOutCubic()
                    .setOnUpdate((float val) =>
                    {
                        progressScrollbar.value = val;
                    });
            }
        }

        // if both sets are complete, start the celebration
        if (kitRemaining == 0 && dangerRemaining == 0)
        {
            celebrationManager.BeginCelebration(string.Empty);
            celebrationManager.gameObject.SetActive(true);
        }
    }
}
