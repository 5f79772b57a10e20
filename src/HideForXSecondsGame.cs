/*
 * Counts down in minutes and seconds, then fades an image in over 2 seconds to hide the content,
 * shows the show/hide button and, three seconds later, hides the timer frame. BeginTimer restarts
 * the sequence: it stops a running countdown, cancels a running fade and clears the image first.
 * ShowHideButtonPressed then flips the image between opaque and clear.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HideForXSecondsGame : MonoBehaviour
{
    public TMP_Text TimerTMP;
    public GameObject ShowHideButton;
    public RawImage FadeInImage;
    public GameObject TimerFrame;

    private IEnumerator TimerCoroutine;
    private WaitForSeconds oneSec = new WaitForSeconds(1);
    public int SecondsToBeforeHiding = 60; 
    private bool isHidden = true;
    private int fadeTweenId = -1;

    public void BeginTimer()
    {
        isHidden = true;
        if (TimerCoroutine != null)
        {
            StopCoroutine(TimerCoroutine);
        }

        if (fadeTweenId >= 0)
        {
            LeanTween.cancel(fadeTweenId);
            fadeTweenId = -1;
        }
        Color clearColor = FadeInImage.color;
        clearColor.a = 0;
        FadeInImage.color = clearColor;

        TimerFrame.SetActive(true);
        TimerCoroutine = Timer_coroutine();
        StartCoroutine(TimerCoroutine);
    }

    private IEnumerator Timer_coroutine()
    {
        int secondsLeft = SecondsToBeforeHiding;
        // Counts down to 0 inclusive, so a value of 60 shows 01 : 00 through 00 : 00 and takes 61
        // seconds before the fade.
        while (secondsLeft >= 0)
        {
            int minute = secondsLeft / 60;
            int second = secondsLeft % 60;
            TimerTMP.text = minute.ToString("00") + " : " + second.ToString("00");
            secondsLeft--;
            yield return oneSec;
        }

        Color fadeColor = FadeInImage.color;
        fadeColor.a = 0;
        FadeInImage.color = fadeColor;

        // The tween id is kept so that BeginTimer can cancel the fade if it is called mid-fade.
        fadeTweenId = LeanTween.value(0, 1, 2).setOnUpdate(delegate (float value)
        {
            fadeColor = FadeInImage.color;
            fadeColor.a = value;
            FadeInImage.color = fadeColor;
        }).id;
        ShowHideButton.SetActive(true);
        yield return oneSec;
        yield return oneSec;
        yield return oneSec;

        TimerFrame.SetActive(false);

    }

    public void ShowHideButtonPressed()
    {
       Color fadeColor = FadeInImage.color;
       

        // BeginTimer sets isHidden to true and the fade leaves the image opaque, so the first
        // press clears the image.
        isHidden = !isHidden;

        if (isHidden)
        {
            fadeColor.a = 1;           
        }
        else
        {
            fadeColor.a = 0;
        }

        FadeInImage.color = fadeColor;
    }    
}
