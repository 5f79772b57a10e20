/*
 * Runs a hidden-object round. Tapping a hobby button fills its child image from 0 to 1 over
 * fillDuration seconds. When the fill ends, the button leaves the hunt and the on-screen count
 * drops by one. buttons and targetValues are parallel lists: targetValues[i] is the scrollbar
 * value that a hint uses for buttons[i], and both lists shrink together. A hint picks a random
 * remaining button, sets the scrollbar and pulses that button's UIShadow. shadowCoroutine lets
 * only one pulse run at a time. StartGameAction only changes which panels are visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Coffee.UIEffects;

public class NORBEDOR_CanYouSpotTheHobbies_Manager : MonoBehaviour
{
    [SerializeField]
    private List<Button> buttons;
    [SerializeField]
    private TMP_Text textRemainingHobbyItems;
    [SerializeField]
    private Button hintButton;
    [SerializeField]
    private Button startGame;
    [SerializeField]
    private GameObject suspects_container_Hidden_Hobbies;
    [SerializeField]
    private GameObject remainingHoppiItems;
    [SerializeField]
    private GameObject hintInFormation;
    [SerializeField]
    private GameObject titleInfo;

    /// <summary>
    /// Starts at a fixed 12 rather than buttons.Count, and only a completed fill that removes a
    /// button lowers it.
    /// </summary>
    private int remainingHobbyItems=12; 
    private float fillDuration = 1.0f;
    [SerializeField]
    private float shadowStrength = 3f;
    [SerializeField]
    private List<float> targetValues;
    [SerializeField] 
    private Scrollbar scrollbar;

    /// <summary>
    /// Holds the shadow pulse that is running, or null when none is; ActivateShadow clears it when
    /// it finishes.
    /// </summary>
    private Coroutine shadowCoroutine; 

    void Start()
    {
        UpdateRemainingHobbyItems();
        startGame.onClick.AddListener(StartGameAction);

        foreach (var button in buttons)
        {
            // A foreach variable is a new variable on each pass, so each listener passes its own
            // button rather than the last one.
            button.onClick.AddListener(() =>
            {
                OnButtonClick(button);
            });
        }

        hintButton.onClick.AddListener(ShowHint);
    }

    // هذه الوظيفة تُستدعى عند الضغط على الزر
    void OnButtonClick(Button button)
    {
        // The fill image is taken from the button's first child, so every hobby button needs at
        // least one child.
        Image progressImage = button.transform.GetChild(0).GetComponent<Image>();

        // تحقق إذا كانت نسبة تعبئة الصورة أقل من 1 (لم يتم تعبئتها بالكامل)
        if (progressImage != null && progressImage.fillAmount < 1f)
        {
 
            // Blocks further clicks on the button's own image and on its fill image.
            button.GetComponent<Image>().raycastTarget = false;
            progressImage.raycastTarget = false;

            
            // Raycasts are off before the coroutine starts, so a second tap cannot restart the
            // fill halfway.
            StartCoroutine(FillImage(progressImage, button)); 
        }
    }

    /// <summary>
    /// Yields null once per frame; StartCoroutine accepts this generic enumerator like a plain
    /// IEnumerator.
    /// </summary>
    public IEnumerator<WaitForSeconds> FillImage(Image image, Button button)
    {
        image.fillAmount = 0f;  
        float elapsedTime = 0f;

        while (elapsedTime < fillDuration)
        {
            // With fillDuration 1 and elapsedTime 0.25, the fill is 0.25. The loop can end on a
            // value just below 1.
            image.fillAmount = Mathf.Lerp(0f, 1f, elapsedTime / fillDuration);  
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Snapping to exactly 1 also makes the fillAmount < 1 test in OnButtonClick fail, so later
        // taps on this button do nothing.
        image.fillAmount = 1f;

        // The found button is dropped from both lists at the same index, which keeps buttons and
        // targetValues aligned for hints, and counted only then, once however often it was tapped.
        int buttonIndex = buttons.IndexOf(button);
        if (buttonIndex >= 0 && buttonIndex < targetValues.Count)
        {
            buttons.RemoveAt(buttonIndex);
            targetValues.RemoveAt(buttonIndex);
            remainingHobbyItems--;
        }

        // The label is refreshed even when the button was not found and nothing was removed.
        UpdateRemainingHobbyItems();  
    }

    void UpdateRemainingHobbyItems()
    {
        textRemainingHobbyItems.text = "Remaining Hobby Items: " + remainingHobbyItems.ToString();
    }
    void ShowHint()
    {
        if (buttons.Count > 0)
        {
            // The integer overload excludes its upper bound, so with 4 buttons the index is 0 to
            // 3.
            int randomIndex = Random.Range(0, buttons.Count);
            Button randomButton = buttons[randomIndex];

            // This gives randomIndex back unless the same button is listed earlier, in which case
            // the target value of the first entry is used.
            int buttonIndex = buttons.IndexOf(randomButton);

            if (buttonIndex >= 0 && buttonIndex < targetValues.Count)
            {
                float targetValue = targetValues[buttonIndex];
                scrollbar.value = targetValue;  
            }
            // If a pulse is still running, the scrollbar still moves but no second pulse starts,
            // so quick hint taps do not stack shadows.
            if (shadowCoroutine == null)
            {
                shadowCoroutine = StartCoroutine(ActivateShadow(randomButton, 3));
            }
        }
    }

    /// <summary>
    /// Each cycle shows the shadow for 0.5 s and hides it for 0.5 s, so 3 cycles last 3 s. Without
    /// a UIShadow, the coroutine only clears the handle.
    /// </summary>
    private IEnumerator<WaitForSeconds> ActivateShadow(Button button, int times)
    {
        UIShadow shadow = button.GetComponent<UIShadow>();
        if (shadow != null)
        {
            for (int i = 0; i < times; i++)
            {
                // With shadowStrength 3 the offset is (3, -3), which is right and down in UI
                // space.
                shadow.effectDistance = new Vector2(shadowStrength, -shadowStrength);
                shadow.enabled = true;

                yield return new WaitForSeconds(0.5f);  

                shadow.enabled = false;

                yield return new WaitForSeconds(0.5f);  
            }
        }
 
        shadowCoroutine = null;
    }

    void StartGameAction()
    {
        suspects_container_Hidden_Hobbies.SetActive(true);
        remainingHoppiItems.SetActive(true);
        hintInFormation.SetActive(true);
        startGame.gameObject.SetActive(false);
        titleInfo.SetActive(false);
    }
}
