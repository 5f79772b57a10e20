/*
 * Runs a round-based villain game. The start button hides the intro and pans a map so the current
 * round's point lines up with an anchor, then shows that round's path and the cart panel. Next and
 * prev page through the villain slots with wrap-around, and they also cycle the SAButton ID from 1
 * to 5. The check button looks for an active TTF_Question whose id equals the shown slot's index:
 * a match opens the item panel and hides navigation, and no match flashes a wrong texture. Picking
 * the item button whose id matches marks the slot answered, advances currentRoundIndex and pans
 * again; once the index passes the last point, the celebration panel shows instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;
using Coffee.UIEffects;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Events;
using System;
public class  TTF_FightTheVillainManager : MonoBehaviour
{
    [Header("UI")]
    [SerializeField] private TMP_Text                  titleTextUI;
    [SerializeField] private TMP_Text                  labelTextUI;
    [SerializeField] private Image                     characterImageUI;
    [SerializeField] private GameObject                ItemsPanels;
    [SerializeField] private Transform                 paths;

    [SerializeField] private Texture                   checkTexture;
    [SerializeField] private Texture                   wrongTexture;
    [SerializeField] private Texture                   defaultTexture;

    [Header("Buttons")]
    [SerializeField] private Button                    nextButton;
    [SerializeField] private Button                    prevButton;
    /// <summary>
    /// Each entry pairs a button with an id, which is compared against the shown slot's index, and
    /// with an object revealed on a correct pick. An id of -1 always counts as wrong.
    /// </summary>
    [SerializeField] private ButtonWithID[]               ItemsButtons;
    [SerializeField] private Button                    check;

    [Header("Points")]
    [SerializeField] private Transform                 ancorPoint;
    [SerializeField] private RectTransform             movingMap;

    [Header("Data")]
    [SerializeField] private List<VillainDataSlot>     villainData = new   List<VillainDataSlot>();
    /// <summary>
    /// One map target per round, indexed by currentRoundIndex. Child i under paths belongs to round
    /// i.
    /// </summary>
    [SerializeField] private List<Transform>             Point = new         List<Transform>();
    [Header("start Games")]
    [SerializeField] private GameObject                intropanel;

    [Header("start Games")]
    [SerializeField] private GameObject                cartPanel;
    [SerializeField] private Button                    startGameButton;

    [Header("SAMaster Settings")]
    private SAMaster saMaster;
    [SerializeField] private SAButton sAButton;

    /// <summary>
    /// The round being played. Only a correct item pick advances it, and once it reaches
    /// Point.Count the pan coroutine shows the celebration panel.
    /// </summary>
    private int currentRoundIndex = 0;
    /// <summary>
    /// The villain slot on screen. It is separate from the round, so the player can page to any
    /// slot.
    /// </summary>
    private int villainDisplayIndex = 0;
    
    public GameObject CelebrationPanel;
    public AudioClip CelebrationAudio;
    [Header(" Villain and items")]
    [SerializeField] private GameObject[] Villains;
    /// <summary>
    /// Matched to item buttons by array position, not by id.
    /// </summary>
    [SerializeField] private GameObject[] items;
    private int nextVillainIndexToOpen = 0;

    private void UpdateButtonsBasedOnItems()
    {
        if (ItemsPanels != null)
        {
            // The panel's own active flag, not its place in the hierarchy, decides which buttons
            // show.
            bool itemsActive = ItemsPanels.activeSelf;
            // If items panel is ACTIVE we hide the main navigation buttons so the user
            // cannot navigate away until they pick an item. When the panel becomes
            // INACTIVE (correct pick) we show the next/prev buttons.
            nextButton.gameObject.SetActive(!itemsActive);
            prevButton.gameObject.SetActive(!itemsActive);
        }
    }

    /// <summary>
    /// The map pan is what later turns the cart panel on, so the first round's cart only appears
    /// after the pan finishes.
    /// </summary>
    void StartGame()
    {
        saMaster
            .RequestToPlaySASound(null);

        intropanel.SetActive(false);

        StartCoroutine(AlignMovingMapToPoint_coroutine());
        startGameButton.gameObject.SetActive(false);
    }

    private void Awake()
    {
        // Falls back to an SAButton on this same GameObject when none was assigned in the
        // Inspector.
        if (sAButton == null)
        {
            sAButton = GetComponent<SAButton>();
        }

        currentRoundIndex  = 0;
        villainDisplayIndex = 0;
    }

    /// <summary>
    /// Pans movingMap so that Point[currentRoundIndex] lands on ancorPoint. For example, with the
    /// point at x=300 and the anchor at x=100, the map moves 200 units left. It waits 1.2 s before
    /// the move and 1.4 s for the tween. It then swaps the previous round's path for the current
    /// one and, after 1 s more, shows the cart, about 3.6 s in all.
    /// </summary>
    public IEnumerator AlignMovingMapToPoint_coroutine()
    {
        // If any reference is missing, nothing moves, and the celebration check below is skipped
        // too.
        if (ancorPoint == null || Point == null || movingMap == null || paths == null)
            yield break;

        // Reaching past the last point means every round is done, so the celebration panel shows
        // and no pan happens.
        if (currentRoundIndex >= Point.Count || currentRoundIndex < 0)
        {
            CelebrationPanel.SetActive(true);
            yield break;
        }

        yield return new WaitForSeconds(1.2f);

        Vector3 ancorToTarget = Point[currentRoundIndex].position - ancorPoint.position;
        Vector3 newPos = movingMap.position - ancorToTarget;

        LeanTween.move(movingMap.gameObject, newPos, 1.4f).setEaseInOutSine();

        yield return new WaitForSeconds(1.4f);

        // Round 0 has no previous path to hide. The childCount guards let paths hold fewer
        // children than Point has entries.
        if (currentRoundIndex > 0 && (currentRoundIndex - 1) < paths.childCount)
            paths.GetChild(currentRoundIndex - 1).gameObject.SetActive(false);

        if (currentRoundIndex < paths.childCount)
            paths.GetChild(currentRoundIndex).gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);

        if (cartPanel != null)
            cartPanel.SetActive(true);
    }

    /// <summary>
    /// Handles the check button. It looks for an active TTF_Question whose id equals the shown
    /// slot's index, skipping slots already marked answered. On a match it marks the slot answered
    /// and reveals the villain and the next Villains entry. With no match it hides the item panel
    /// and flashes the wrong texture.
    /// </summary>
    private void CheckCurrentVillainAgainstQuestions()
    {
        if (villainData == null || villainData.Count == 0) return;
        if (villainDisplayIndex < 0 || villainDisplayIndex >= villainData.Count) return;

        var slot = villainData[villainDisplayIndex];
        if (slot.isAnsweredCorrectly) return;

        int targetId = slot.index;

        // Inactive objects are included in the search but skipped in the loop, so only questions
        // active in the hierarchy can match.
        var allQuestions = FindObjectsByType<TTF_Question>(
            FindObjectsInactive.Include,
            FindObjectsSortMode.None);

        bool found = false;

        foreach (var question in allQuestions)
        {
            if (!question.gameObject.activeInHierarchy)
                continue;

            if (question.id == targetId)
            {
                // Plays the success sound and sets the check texture. The texture stays until a
                // correct item pick resets it to defaultTexture.
                CheckTextureTextures();
                if (ItemsPanels != null)
                {
                    ItemsPanels.SetActive(true);
                    UpdateButtonsBasedOnItems();
                }

                found = true;

                // 1. Trigger the Villain object
                if (question.Villain != null)
                {
                    GameObject villainGo = question.Villain;
                    villainGo.SetActive(true);

                    // Resetting the scale to one first makes every punch start from the same size,
                    // even if an earlier tween left it changed.
                    villainGo.transform.localScale = Vector3.one;
                    LeanTween.scale(villainGo, Vector3.one * 1.5f, 2f).setEasePunch();

                    // 2. Animate the corresponding Item from the Villains array
                    if (Villains != null && nextVillainIndexToOpen < Villains.Length)
                    {
                        // The counter only advances when a non-null object was opened, so a null
                        // entry is retried on the next successful check.
                        var itemToOpen = Villains[nextVillainIndexToOpen];
                        if (itemToOpen != null)
                        {
                            itemToOpen.SetActive(true);
                            itemToOpen.transform.localScale = Vector3.one;
                            LeanTween.scale(itemToOpen, Vector3.one * 1.5f, 2f).setEasePunch();

                            nextVillainIndexToOpen++;
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("null id: " + question.id.ToString());
                }

                // The slot is written back into the list at the same index, so later reads see the
                // answered flag.
                slot.isAnsweredCorrectly = true;
                villainData[villainDisplayIndex] = slot;
                break;
            }
        }
        if (!found && ItemsPanels != null)
        {
            ItemsPanels.SetActive(false);
            WrongTextures();
        }
    }

    /// <summary>
    /// Restores the texture that was showing before the swap. Nothing checks whether the image
    /// still exists after the wait.
    /// </summary>
    private IEnumerator ResetTextureAfterDelay(RawImage image, Texture original, float delay)
    {
        yield return new WaitForSeconds(delay);
        image.texture = original;
    }

    private void CheckTextureTextures()
    {
        if (check != null && check.gameObject.TryGetComponent<RawImage>(out RawImage checkImage))
        {
            SoundManager_static.PlayExerciseResult(true);
            checkImage.texture = checkTexture;
        }
    }

    private void WrongTextures()
    {
        if (check != null && check.gameObject.TryGetComponent<RawImage>(out RawImage checkImage))
        {
            SoundManager_static.PlayExerciseResult(false);
            // The current texture is captured before the swap so it can be put back after one
            // second.
            Texture original = checkImage.texture;
            checkImage.texture = wrongTexture;
            StartCoroutine(ResetTextureAfterDelay(checkImage, original, 1f));
        }
    }

    /// <summary>
    /// Wires every button here. In each block, RemoveAllListeners runs before AddListener, so
    /// Inspector-assigned handlers are dropped and only these handlers run.
    /// </summary>
    void Start()
    {
        saMaster = GetComponent<SAMaster>();
        if (sAButton != null)
        {
            Button btn = sAButton.GetComponent<Button>();
            if (btn != null)
            {
                // Pressing the SAButton's own Button makes all item buttons non-interactable.
                // Nothing in this class turns them back on.
                btn.onClick.AddListener(() =>
                {
                    if (ItemsButtons != null)
                    {
                        foreach (var buttonData in ItemsButtons)
                        {
                            if (buttonData.button != null)
                            {
                                buttonData.button.interactable = false;
                            }
                        }
                    }
                });
            }
        }


        if (startGameButton != null)
        {
            startGameButton.onClick.RemoveAllListeners();
            startGameButton.onClick.AddListener(() =>
            {
                StartGame();
            });
        }

        if (nextButton != null)
        {
            nextButton.onClick.RemoveAllListeners();
            nextButton.onClick.AddListener(NextVillain);
        }

        if (prevButton != null)
        {
            prevButton.onClick.RemoveAllListeners();
            prevButton.onClick.AddListener(PreviousVillain);
        }

       
        if (check != null)
        {
            check.onClick.RemoveAllListeners();
            check.onClick.AddListener(CheckCurrentVillainAgainstQuestions);
        }

        if (ItemsButtons != null)
        {
            for (int i = 0; i < ItemsButtons.Length; i++)
            {
                // A for loop shares one variable across iterations, so each lambda needs its own
                // copy to pass the right index.
                int capturedIndex = i;
                if (ItemsButtons[capturedIndex].button != null)
                {
                    ItemsButtons[capturedIndex].button.onClick.RemoveAllListeners();
                    ItemsButtons[capturedIndex].button.onClick.AddListener(() =>
                    {
                        OnItemButtonClicked(capturedIndex);
                    });
                }
            }
        }

        // Clamping both indexes here guards against Inspector values that are out of range. An
        // empty list falls back to 0.
        if (villainData != null && villainData.Count > 0)
        {
            villainDisplayIndex = Mathf.Clamp(villainDisplayIndex, 0, villainData.Count - 1);
        }
        else
        {
            villainDisplayIndex = 0;
        }

        if (Point != null && Point.Count > 0)
        {
            currentRoundIndex = Mathf.Clamp(currentRoundIndex, 0, Point.Count - 1);
        }
        else
        {
            currentRoundIndex = 0;
        }

        // Show the Villain UI first.
        DisplayVillain();
    }

    /// <summary>
    /// A matching id finishes the round. An id of -1 only plays the failure sound. Any other
    /// non-matching id does nothing at all, with no sound and no state change.
    /// </summary>
    private void OnItemButtonClicked(int buttonIndex)
    {
       
        if (ItemsButtons == null || buttonIndex < 0 || buttonIndex >= ItemsButtons.Length) return;
        
        if (villainData == null || villainData.Count == 0) return;
        if (villainDisplayIndex < 0 || villainDisplayIndex >= villainData.Count) return;

        int selectedId = ItemsButtons[buttonIndex].id;
        int targetId = villainData[villainDisplayIndex].index;

        if (selectedId == -1)
        {
            SoundManager_static.PlayExerciseResult(false);
            return;
        }

        if (selectedId == targetId)
        {
            SoundManager_static.PlayExerciseResult(true);

            GameObject item = ItemsButtons[buttonIndex].ItemsButtonWithID;

            if (item != null)
            {
                if (nextButton != null)
                    nextButton.gameObject.SetActive(true);

                if (prevButton != null)
                    prevButton.gameObject.SetActive(true);

                // Both the button's own object and the items entry at the same array position are
                // shown.
                item.SetActive(true);

                // Show the corresponding item image from the `items` GameObject array.
                if (items != null && buttonIndex < items.Length && items[buttonIndex] != null)
                {
                    items[buttonIndex].SetActive(true);
                }

                // Reset scale to normal and punch it bigger using LeanTween
                item.transform.localScale = Vector3.one;
                LeanTween.scale(item, Vector3.one * 1.5f, 2f)
                        .setEasePunch()
                         .setOnComplete(() =>
                         {
                         });
            }

                // This block runs on every correct pick, even when the button has no item object.
                ItemsPanels.SetActive(false);
                cartPanel.SetActive(false);
                if (check != null && check.gameObject.TryGetComponent<RawImage>(out RawImage checkImage))
                {
                    checkImage.texture = defaultTexture;
                }
                var slot = villainData[villainDisplayIndex];
                slot.isAnsweredCorrectly = true;
                villainData[villainDisplayIndex] = slot;

                // Hide points on the cart so the pointed village is shown as answered.
                if (cartPanel != null && cartPanel.transform.childCount > 0)
                {
                    Transform cartRoot = cartPanel.transform.GetChild(0);
                    if (cartRoot.childCount > 1)
                        cartRoot.GetChild(1).gameObject.SetActive(false);
                    if (cartRoot.childCount > 2)
                        cartRoot.GetChild(2).gameObject.SetActive(false);
                }

                if (characterImageUI != null)
                {
                    UIEffect effect = characterImageUI.GetComponent<UIEffect>();
                    if (effect != null)
                    {
                        effect.effectFactor = 1f;
                    }
                }

                if (saMaster != null)
                    saMaster.RequestToPlaySASound(null);

                // Advancing the round before starting the coroutine makes it pan to the next
                // point. After the last point it shows the celebration panel instead.
                currentRoundIndex++;
                StartCoroutine(AlignMovingMapToPoint_coroutine());
        }
    }
    
    /// <summary>
    /// Fills the title, label and character from the slot at villainDisplayIndex, which must
    /// already be in range. The UIEffect factor is 1 for answered slots and 0 for the rest.
    /// </summary>
    public void DisplayVillain()
    {
        var slot = villainData[villainDisplayIndex];

        if (titleTextUI != null)
        {
            titleTextUI.text = slot.titleText;
        }

        if (labelTextUI != null)
        {
            labelTextUI.text = slot.labelText;
        }

        if (characterImageUI != null)
        {
            characterImageUI.sprite = slot.characterTexture;
            UIEffect effect = characterImageUI.GetComponent<UIEffect>();
            if (effect != null)
            {
                effect.effectFactor = slot.isAnsweredCorrectly ? 1f : 0f;
            }
        }

        // Sync cart pointers with this villain's answered state (if there is a visible active cart)
        if (cartPanel != null && cartPanel.transform.childCount > 0)
        {
            Transform cartRoot = cartPanel.transform.GetChild(0);
            // When not answered: points are ACTIVE (child 1 and child 2).
            // When answered: points are INACTIVE.
            if (cartRoot.childCount > 1)
                cartRoot.GetChild(1).gameObject.SetActive(!slot.isAnsweredCorrectly);
            if (cartRoot.childCount > 2)
                cartRoot.GetChild(2).gameObject.SetActive(!slot.isAnsweredCorrectly);
        }
    }

    public void ClearUI()
    {
        if (titleTextUI != null)
        {
            titleTextUI.text = "";
        }

        if (labelTextUI != null)
        {
            labelTextUI.text = "";
        }

        if (characterImageUI != null)
        {
            characterImageUI.sprite = null;
        }
    }

    private void NextVillain()
    {
        if (villainData == null || villainData.Count == 0)
            return;

        if (saMaster != null)
            saMaster.RequestToPlaySASound(null);

        if (sAButton != null)
        {
            // Cycles the ID through 1 to 5 no matter how many slots there are, for example 5
            // becomes 6 and then wraps to 1.
            sAButton.ID++;

            if(sAButton.ID > 5)
            {
                sAButton.ID = 1;
            }
        }

        // Wraps forward through the slots. For example, with 4 slots, index 3 goes to 0.
        villainDisplayIndex = (villainDisplayIndex + 1) % villainData.Count;
        DisplayVillain();
    }

    private void PreviousVillain()
    {
        if (villainData == null || villainData.Count == 0)
            return;

        if (saMaster != null)
            saMaster.RequestToPlaySASound(null);

        if (sAButton != null)
        {
            // Going back from 1 gives 0, which wraps to 5.
            sAButton.ID--;
            if (sAButton.ID < 1)
            {
                sAButton.ID = 5;
            }
        }

        // Adding Count before the modulo keeps the result non-negative. For example, with 4 slots,
        // index 0 gives (0-1+4)%4 = 3.
        villainDisplayIndex = (villainDisplayIndex - 1 + villainData.Count) % villainData.Count;
        DisplayVillain();
    }
}
