using System;
using System.Collections;
using System.Collections.Generic;
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shopping game: find all correct items before the countdown ends; wrong items flash red.
/// </summary>
public class NORBEDOR_WhatDidSheBuy_Manager : MonoBehaviour
{
    public List<Button> itemButtons; // List of buttons to be managed
    public List<Button> wrongItemButtons; // List of buttons to be managed
    public TMP_Text messageText;    // Text element to display messages
    public TMP_Text itemCountText;  // Text element to display count of items not interactable
    public List<Image> Images;


    [SerializeField]
    private Button _strat;

    [SerializeField]
    private GameObject _title;

    [SerializeField]
    private GameObject _titlemask;

    [SerializeField]
    private GameObject _CountdownTimer;
    [SerializeField]
    private GameObject _panel_Particle_System;



    [SerializeField]
    private GameObject setUpImageItems;


    private SAMaster saMaster;
    [SerializeField]
    private CelebrationManager celebrationManager;
    public  TTF_CountdownTimer TTF_countdownTimer;
    private void Start()
    {
        saMaster = GetComponent<SAMaster>();


        _strat.onClick.AddListener(() => StartGame());

        // Shows the starting count before any item has been found.
        UpdateItemCountText(); // Initial count update

        for (int i = 0; i < wrongItemButtons.Count; i++)
        {
            int index = i; // Capture index for use in closure
            wrongItemButtons[i].onClick.AddListener(() => OnButtonWorngClicked(index));
        }

        for (int i = 0; i < itemButtons.Count; i++)
        {
            int index = i; // Capture index for use in closure
            itemButtons[i].onClick.AddListener(() => OnButtonClicked(index));
        }
    }



    WaitForSeconds oneSec = new WaitForSeconds(1.0f);


    private IEnumerator TimerCoroutine;

    /// <summary>
    /// Waits two seconds first, then polls each second until the timer stops, and reports that time
    /// ran out.
    /// </summary>
    public IEnumerator CheckTimer_corourtine()
    {

        yield return oneSec;
        yield return oneSec;
        while (TTF_countdownTimer.isCounting)
        {
            yield return oneSec;
        }
        // Reached only if this coroutine was not stopped by finding every item.
        celebrationManager.BadEnding("Sorry time is up!");


        TimerCoroutine = null;
    }


    private void StartGame()
    {
        // Intro setup runs only on the first start, while the title mask is still showing.
        if (_titlemask.activeInHierarchy)
        {
            saMaster.RequestToPlaySASound();

            _strat.gameObject.SetActive(false);
            _titlemask.gameObject.SetActive(false);
            _title.SetActive(false);

            _CountdownTimer.SetActive(true);
            setUpImageItems.SetActive(true);
        }


        // The reference is kept so the coroutine can be stopped on completion or disable.
        TimerCoroutine = CheckTimer_corourtine();
        StartCoroutine(TimerCoroutine);

    }

    private void OnButtonWorngClicked(int index)
    {
        if (index >= 0 && index < wrongItemButtons.Count)
        {
            SoundManager_static.PlayExerciseResult(false);

            // Toggle shadow color temporarily to red
            var shadow = wrongItemButtons[index].GetComponent<UIShadow>();
            // Buttons without UIShadow only play the sound.
            if (shadow != null)
            {
                Color originalColor = shadow.effectColor;
                shadow.effectColor = Color.red;

                // Reset shadow color after half a second
                StartCoroutine(ResetShadowColor(shadow, originalColor, 0.5f));
            }
        }
    }

    private IEnumerator ResetShadowColor(UIShadow shadow, Color originalColor, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (shadow != null)
        {
            shadow.effectColor = originalColor;
        }
    }

    /// <summary>
    /// Marks a found item, shifts the bought-items strip right by one and puts the new item first.
    /// </summary>
    private void OnButtonClicked(int index)
    {
        int unloadIndex = 0;

        if (index >= 0 && index < itemButtons.Count)
        {
            // Disabling the button is what removes it from the remaining count.
            itemButtons[index].interactable = false; // Disable the button
            itemButtons[index].GetComponent<Image>().raycastTarget = false; // Disable raycast target 

            SoundManager_static.PlayExerciseResult(true);

            Image current = itemButtons[index].GetComponent<Image>();


            if (unloadIndex < Images.Count)
            {
                
                // Stops at 1 so Images[0] is free for the new sprite; the last sprite drops off.
                for (int i = Images.Count-1; i > 0; i--)
                {
                    Images[i].sprite = Images[i - 1].sprite;
                    Images[i].SetNativeSize();
                    // Native size shrunk by 1.3, so a 130-wide sprite shows 100 wide.
                    Images[i].GetComponent<RectTransform>().sizeDelta /= 1.3f;
                }
                RectTransform firstRectTransform = Images[0].GetComponent<RectTransform>();
                Images[0].sprite = current.sprite;
                Images[0].SetNativeSize();                

                firstRectTransform.sizeDelta = firstRectTransform.sizeDelta / 1.3f;


            }



            // May return the button's own Image, which was just read as the current sprite.
            Image unloadImage = itemButtons[index].GetComponentInChildren<Image>();
            if (unloadImage != null)
            {
                StartCoroutine(FillImageGradually(unloadImage));
            }

            itemButtons[index].GetComponentInChildren<Image>().fillAmount = 1;

            ShowMessage("Button " + (index + 1) + " clicked!");
            UpdateItemCountText();


        }
    }



    /// <summary>
    /// Animates a Filled image from 0 to 1 over 2 seconds; other types are left at fill 0.
    /// </summary>
    private IEnumerator FillImageGradually(Image img)
    {
        if (img == null)
        {
            Debug.LogError("Image is null!");
            yield break;
        }

        float elapsedTime = 0f;  // This will track how much time has passed
        float fillDuration = 2f; // Total time to fill the image (2 seconds)

        // Reset fillAmount to 0, so it starts from empty
        img.fillAmount = 0f;

        // Only a Filled image is animated
        if (img.type == Image.Type.Filled)
        {
            // Gradually increase the fillAmount until it reaches 1 (fully filled)
            while (elapsedTime < fillDuration)
            {
                img.fillAmount = Mathf.Lerp(0f, 1f, elapsedTime / fillDuration);
                elapsedTime += Time.deltaTime; // Add the time difference from one frame to the next

                yield return null; // Wait for the next frame
            }

            // Ensure the image is fully filled after the animation completes
            img.fillAmount = 1f;
        }
    }

    private void ShowMessage(string message)
    {
        if (messageText != null)
        {
            messageText.text = message;
        }
    }

    private void UpdateItemCountText()
    {
        // Update the count of buttons that are not interactable
        int remainingItems = itemButtons.FindAll(button => button.interactable).Count;
        itemCountText.text = "Remaining items: " + remainingItems.ToString();

        if (remainingItems == 0)
        {
            // Stops the fail check and the countdown so time running out cannot end a won game.
            StopCoroutine(TimerCoroutine);
            TTF_countdownTimer.StopAllCoroutines();
            celebrationManager.BeginCelebration("Well done! You found all the items<br> Sue bought from the supermarket");
        }
    }
    /// <summary>
    /// Prevents the fail check from continuing after the object is disabled.
    /// </summary>
    public void OnDisable()
    {
        if (this.TimerCoroutine != null)
        {
            StopCoroutine(TimerCoroutine);
        }
    }


}
