/*
 * Colors a TMP text in step with an audio clip. A coroutine waits for the AudioSource to play,
 * then swaps in the string from coloredTextStrings at each entry of triggerTimes, and can scale
 * the object up with LeanTween while the clip plays. SpeakerButtonPressed either starts that
 * coroutine or cancels it, using colorTextCoroutine as the running flag. PauseText and
 * SpeakerButtonStopped only stop it, and SpeakerButtonStopped also restores the original text and
 * scale. triggerTimes and coloredTextStrings share indices, so the strings array must be at least
 * as long.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class ColoredTextMaker : MonoBehaviour
{
    /// <summary>
    /// Non-null while a coloring run is active; every stop path clears it, and the coroutine clears
    /// it itself when it ends.
    /// </summary>
    public IEnumerator colorTextCoroutine;
    public string originalText;
    public float[] triggerTimes;
    public string[] coloredTextStrings;
    public AudioSource audioSource;
    [HideInInspector] public TMP_Text coloredTMP;
    public bool setToOriginalAtEnd;
    public bool scale = true;
    public float scaleFactor = 1.2f;
    /// <summary>
    /// Index of the next trigger to fire; reset each run and, on resume, advanced past triggers
    /// already behind the clip position.
    /// </summary>
    public int counter;
    public void Start()
    {
        coloredTMP = GetComponent<TMP_Text>();
    }
    public void SpeakerButtonStopped()
    {
        if (colorTextCoroutine != null)
        {
            StopCoroutine(colorTextCoroutine);
            colorTextCoroutine = null;
        }
        coloredTMP.text = originalText;
        if (scale)
        {
            transform.localScale = Vector3.one;
        }
    }

    public bool PauseText()
    {
        if (colorTextCoroutine != null)
        {
            StopCoroutine(colorTextCoroutine);
            colorTextCoroutine = null;
            // True only when a running coroutine was actually stopped.
            return true;
        }
        return false;
    }

    public void SpeakerButtonPressed(bool wasPaused)
    {
        // A run in progress turns this call into a cancel that returns text and scale to their
        // resting state.
        if (colorTextCoroutine != null)
        {
            StopCoroutine(colorTextCoroutine);
            colorTextCoroutine = null;

            StopAllCoroutines();
            colorTextCoroutine = null;
            if (scale)
            {
                LeanTween.scale(gameObject, Vector3.one, 0.3f).setEaseOutCirc();
            }
            coloredTMP.text = originalText;
        }
        else
        {
            // wasPaused makes the coroutine resume from audioSource.time instead of restarting
            // from the first trigger.
            colorTextCoroutine = colorText_coroutine(wasPaused);
            StartCoroutine(colorTextCoroutine);
        }
    }

    IEnumerator colorText_coroutine(bool wasPaused)
    {
        counter = 0;
        if (!wasPaused)
        {
            coloredTMP.text = originalText;
        }
        // All timing is relative to audioSource.time, so nothing happens until the clip actually
        // plays.
        while (!audioSource.isPlaying)
        {
            yield return null;
        }

        if (wasPaused)
        {
            // Counts leading triggers already passed, e.g. times {1,3,5} at clip time 3.5 give
            // counter 2, so coloring resumes at index 2 after waiting 1.5 s.
            for(int i =0;i<triggerTimes.Length; i++)
            {
                if (triggerTimes[i] < audioSource.time)
                {
                    counter++;
                }else
                {
                    break;
                }
            }

            if (counter == 0) //since the previous for cycle was only triggered for elements of triggerTimes if their trigger time has already passed.
            {
                coloredTMP.text = originalText;
            }

                //only recalibarte if it wasntt the first one that was about to be displayed
            if (counter < triggerTimes.Length)
            {
                yield return new WaitForSeconds(triggerTimes[counter] - audioSource.time);
            }

        }
        if (scale)
        {
            LeanTween.scale(this.gameObject, Vector3.one * scaleFactor, 0.3f).setEaseInCirc();
        }

        
        for (int i = counter; i < triggerTimes.Length; i++)
        {
            // Each wait is recomputed from the live clip time rather than from the gap between
            // triggers, so delays do not add up.
            yield return new WaitForSeconds(triggerTimes[i] - audioSource.time);
            coloredTMP.text = coloredTextStrings[i];
        }
        // The last colored string stays until the clip stops, then scale and, if
        // setToOriginalAtEnd, text are restored.
        while (audioSource.isPlaying)
        {
            yield return null;
        }

        if (scale)
        {
            LeanTween.scale(this.gameObject, Vector3.one, 0.3f).setEaseOutCirc();
        }
        
        if (setToOriginalAtEnd)
        {
            coloredTMP.text = originalText;
        }
        colorTextCoroutine = null;
    }
}
