/*
 * Runs a timed memory game. Clicking the Button on this GameObject starts a countdown that ticks
 * once a second and shows the time left as red MM:SS text. When the countdown ends, the `images`
 * are dimmed to alpha 0.1 and the cover block and the show-icons button appear. ToggleImages then
 * switches the images between full alpha with the cover hidden and dimmed with the cover shown,
 * and relabels HideAndShow to match. Because imagesAreShown starts true, the first toggle shows
 * the images and sets the label to "Hide".
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimerMemoryGame : MonoBehaviour
{
    [SerializeField]
    float timeRemaining = 120;

    [SerializeField]
    private TMP_Text timerText;

    [SerializeField]
    private GameObject[] images;
    [SerializeField]
    private GameObject Menu_Block_Images_Food;
    [SerializeField]
    private GameObject button_Show_Icons;
    [SerializeField]
    private GameObject menu_Icons_Block;


    [SerializeField]
    private GameObject HideAndShow;

    private Button btn;
    private bool imagesAreShown = true;

    void Start()
    {

        // A Button must sit on this same GameObject, or this line throws and the timer can never
        // start.
        btn = GetComponent<Button>();
        btn.onClick.AddListener(StartTimer);

    }

    /// <summary>
    /// Each pass waits one second before it subtracts, so a start of 3 shows 00:02, 00:01 and 00:00
    /// and then fades the images about three seconds after the click.
    /// </summary>
    IEnumerator CountdownTimer()
    {
        while (timeRemaining > 0)
        {
            yield return new WaitForSeconds(1f);
            timeRemaining--;
            DisplayTime(timeRemaining);
        }
        // With a fractional start such as 2.5, the loop ends at -0.5, so this pins the value to
        // zero (the text is not refreshed here).
        timeRemaining = 0;
        FadeOutImages();

    }


    /// <summary>
    /// The Button is disabled at once, so a second click cannot start another coroutine that
    /// would subtract its own second and make the count run faster.
    /// </summary>
    private void StartTimer()
    {
        btn.enabled = false;
        StartCoroutine(CountdownTimer());

        // The icon menu is hidden as soon as the countdown starts.
        menu_Icons_Block.SetActive(false);
    }

    void DisplayTime(float timeToDisplay)
    {
        this.GetComponent<Button>().enabled = false;
        // Example: 75 seconds gives 1 minute and 15 seconds, so the text reads "01:15".
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);

        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        timerText.color = Color.red;
    }

    private void FadeOutImages()
    {
        // Only alpha changes, so each image keeps its RGB tint; an entry without a RawImage is
        // skipped.
        Menu_Block_Images_Food.SetActive(true);
        button_Show_Icons.SetActive(true);
        foreach (GameObject image in images)
        {
            RawImage imageComponent = image.GetComponent<RawImage>();
            if (imageComponent != null)
            {
                imageComponent.color = new Color(imageComponent.color.r, imageComponent.color.g, imageComponent.color.b, .1f);
            }
        }
    }

    public void ShowImageObject()
    {
        // Calling this directly leaves imagesAreShown and the HideAndShow label unchanged.
        Menu_Block_Images_Food.SetActive(false);

        // Iterate through 'images' array and display the corresponding images
        foreach (GameObject image in images)
        {
            RawImage imageComponent = image.GetComponent<RawImage>();
            if (imageComponent != null)
            {
                imageComponent.color = new Color(imageComponent.color.r, imageComponent.color.g, imageComponent.color.b, 1f); // Reset alpha to visible
            }
        }
    }

    public void ToggleImages()
    {
        // With the flag true, the images are shown and the label reads "Hide", and then the flag
        // flips to false. The next call takes the hide branch and sets the label to "Show".
        if (imagesAreShown == false)
        {
            HideImageObject();
            HideAndShow.GetComponentInChildren<TMP_Text>().text = "Show";
        }
        else
        {
            ShowImageObject();
            HideAndShow.GetComponentInChildren<TMP_Text>().text = "Hide";
        }


        imagesAreShown = !imagesAreShown;
    }
    private void HideImageObject()
    {
        // Same dimming as FadeOutImages, except that button_Show_Icons is not switched on again.
        Menu_Block_Images_Food.SetActive(true);

        foreach (GameObject image in images)
        {
            RawImage imageComponent = image.GetComponent<RawImage>();
            if (imageComponent != null)
            {
                imageComponent.color = new Color(imageComponent.color.r, imageComponent.color.g, imageComponent.color.b, .1f);
            }
        }


    }
}
