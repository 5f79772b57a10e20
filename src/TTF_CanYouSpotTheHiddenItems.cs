/*
 * Runs a hidden-items search in which buttonsHidden and itemIcons are paired by index. BeginGame
 * hides the intro and panel and shows the play area, and Start copies the buttons into
 * remainingItems and hooks their clicks. A click brightens the button, starts filling its first
 * child's Image, drops it from remainingItems and calls UpdateIcons. UpdateIcons locks every found
 * button and shows the first child of its paired icon. The fill coroutine repeats the removal and
 * the icon update when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TTF_CanYouSpotTheHiddenItems : MonoBehaviour
{
    [SerializeField] private GameObject Hidden;
    [SerializeField] private float fillSpeed = 0.5f;
    [SerializeField] private GameObject pannel;
    [SerializeField] private GameObject buttonBegin;
    [SerializeField] private GameObject titleInformationGame;


    [SerializeField] private List<Button> buttonsHidden;
    [SerializeField] private List<GameObject> itemIcons;
    private List<Button> remainingItems;

    public void BeginGame()
    {
        buttonBegin.SetActive(false);
        titleInformationGame.SetActive(false);
        Hidden.SetActive(true);
        pannel.SetActive(false);
    }
    private void Start()
    {
        remainingItems = new List<Button>(buttonsHidden);

        foreach (Button button in buttonsHidden)
        {
            button.onClick.AddListener(() => OnButtonClick(button));
        }
    }
    public void OnButtonClick(Button button)
    {
        Transform childTransform = button.transform.GetChild(0);
        if (childTransform != null && childTransform.TryGetComponent<Image>(out var image))
        {
            StartCoroutine(FillImageOverTime(image, button));
        }

        Button btn = button.GetComponent<Button>();
        if (btn != null)
        {
            ColorBlock colors = btn.colors;
            colors.colorMultiplier = 5f;
            btn.colors = colors;
        }

        // Eliminar el botón de la lista de elementos restantes
        if (remainingItems.Contains(button))
        {
            remainingItems.Remove(button);
        }

        UpdateIcons();
    }

    private IEnumerator FillImageOverTime(Image image, Button button)
    {
        button.interactable = false;
        float targetFill = 1f;
        float initialFill = image.fillAmount;
        float elapsedTime = 0f;

        while (image.fillAmount < targetFill)
        {
            // elapsedTime is scaled by fillSpeed and used directly as the Lerp factor, so a fill
            // from 0 takes 1 / fillSpeed seconds (2 at the default 0.5). The loop ends once Lerp
            // clamps at 1.
            elapsedTime += Time.deltaTime * fillSpeed;
            image.fillAmount = Mathf.Lerp(initialFill, targetFill, elapsedTime);
            yield return null;
        }
        image.fillAmount = targetFill;

        if (remainingItems.Contains(button))
        {
            remainingItems.Remove(button);
        }

        UpdateIcons(); 
    }

    private void UpdateIcons()
    {
        // The loop runs over itemIcons but indexes buttonsHidden with the same i, so buttonsHidden
        // needs at least as many entries as itemIcons. Found items stay marked, because nothing
        // here turns them back.
        for (int i = 0; i < itemIcons.Count; i++)
        {
            Transform imageTransform = itemIcons[i].transform.GetChild(0);

            if (!remainingItems.Contains(buttonsHidden[i]))
            {
                // Desactivar el botón si ya no está en la lista de elementos restantes
                buttonsHidden[i].GetComponent<Button>().interactable = false;
                buttonsHidden[i].GetComponent<Image>().raycastTarget = false;
                imageTransform.gameObject.SetActive(true);
            }
        }
    }
}
