/*
 * Runs a find-the-hidden-buttons screen. BeginGame swaps the intro objects for the play area, and
 * Start copies buttonsHidden into remainingItems and hooks each button's click. A click brightens
 * the button, removes it from remainingItems and starts filling the Image on its first child. When
 * that fill reaches full, it disables the button and removes the button again. The counter text is
 * refreshed after each removal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NORBEDORCanYouSpotTheWords_Manager : MonoBehaviour
{
    [SerializeField] private GameObject Hidden;
    [SerializeField] private float fillSpeed = 0.5f;
    [SerializeField] private GameObject buttonBegin;
    [SerializeField] private GameObject titleInformationGame;
    [SerializeField] private GameObject Remaining;
    [SerializeField] private List<Button> buttonsHidden;
    [SerializeField] private TMP_Text remainingItemsText;

    private List<Button> remainingItems;

    public void BeginGame()
    {
        Remaining.SetActive(true);
        buttonBegin.SetActive(false);
        titleInformationGame.SetActive(false);
        Hidden.SetActive(true);
    }
    private void Start()
    {
        remainingItems = new List<Button>(buttonsHidden);
        UpdateRemainingItemsText();

        foreach (Button button in buttonsHidden)
        {
            // The foreach variable is a fresh variable on each pass in current C#, so each lambda
            // keeps its own button.
            button.onClick.AddListener(() => OnButtonClick(button));
        }
    }
    public void OnButtonClick(Button button)
    {
        // GetChild(0) throws if the button has no children, so every listed button needs at least
        // one child.
        Transform childTransform = button.transform.GetChild(0);
        Button btn = button.GetComponent<Button>();
        if (childTransform != null && childTransform.TryGetComponent<Image>(out var image))
        {
            StartCoroutine(FillImageOverTime(image, button));
        }

        if (btn != null)
        {
            ColorBlock colors = btn.colors;
            colors.colorMultiplier = 5f;
            btn.colors = colors;

            remainingItems.Remove(button);

            UpdateRemainingItemsText();
        }
    }
    private IEnumerator FillImageOverTime(Image image, Button button)
    {
        button.interactable = false;
        float targetFill = 1f;
        float initialFill = image.fillAmount;
        float elapsedTime = 0f;

        while (image.fillAmount < targetFill)
        {
            // fillSpeed scales the Lerp factor, so going from initialFill to full takes about 1 /
            // fillSpeed seconds, which is 2 seconds at the default 0.5.
            elapsedTime += Time.deltaTime * fillSpeed;
            image.fillAmount = Mathf.Lerp(initialFill, targetFill, elapsedTime);
            yield return null;
        }
        image.fillAmount = targetFill;

        remainingItems.Remove(button);
        UpdateRemainingItemsText();
    }

    private void UpdateRemainingItemsText()
    {
        remainingItemsText.text = "Remaining hidden items: " + remainingItems.Count.ToString();
    }
}
