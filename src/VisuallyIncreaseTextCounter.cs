/*
 * Shows an integer score in a TMP_Text, animating it up one step per displayDelayTime and back
 * down to zero on Reset. currentValue is the target that the coroutines move toward. It changes
 * before the text catches up, so it can run ahead of what is shown.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class VisuallyIncreaseTextCounter : MonoBehaviour
{
    public int currentValue;
    public float displayDelayTime = 0.6f;
    WaitForSeconds displaySpeedDelay;

    WaitForSeconds resetTime = new WaitForSeconds(0.02f);

    TMP_Text counterText;

    public bool goUpByAHundread;

    public void Awake()
    {
        counterText = GetComponent<TMP_Text>();
        // displayDelayTime is read only here, so later changes to it do not alter the delay.
        displaySpeedDelay = new WaitForSeconds(displayDelayTime);
    }
    public void AddToCounter(int value)
    {
        CounterRequest(value);
    }

    void CounterRequest(int value)
    {
        StartCoroutine(IncreaseTextCounter_coroutine(value));
    }

    IEnumerator IncreaseTextCounter_coroutine(int value)
    {
        // The full amount is added at once, and the text then counts up from the old value one
        // unit per delay; for example, 5 plus 3 shows 6, 7, 8.
        int shown = currentValue;
        currentValue = currentValue + value;
        for (int i = 0; i < value; i++)
        {
            yield return displaySpeedDelay;
            counterText.text = (shown + i + 1).ToString();
        }
    }

    public void CounterRequestSetTo(int value)
    {
        // Calls are not cancelled: overlapping requests run side by side, and each stops once the
        // shared value reaches its target.
        StartCoroutine(SetTextCounter_coroutine(value));
    }

    IEnumerator SetTextCounter_coroutine(int value)
    {
        if (goUpByAHundread)
        {
            // Going from 0 to 300 in steps of 100 shows 100, 200, 300. A target at or below
            // currentValue changes nothing.
            while (currentValue < value)
            {
                currentValue = currentValue + 100;
                
                yield return displaySpeedDelay;
                counterText.text = currentValue.ToString();
            }

        }
        else
        {

            while (currentValue < value)
            {
                currentValue = currentValue + 1;

                yield return displaySpeedDelay;
                counterText.text = currentValue.ToString();
            }
        }

    }

    public void Reset(bool instantly = false)
    {
        // The running count-up coroutines are stopped first, so they no longer raise the value or
        // write their count to the text during the reset.
        StopAllCoroutines();
        StartCoroutine(DecreaseTextCounter_coroutine(instantly));
    }

    IEnumerator DecreaseTextCounter_coroutine(bool instantly)
    {
        if (!instantly)
        {
            // i follows currentValue down, because the extra subtraction plus the loop's own
            // decrement equal the step size. For example, 175 shows 125, 75, 25, 15, 5, 4, 3, 2,
            // 1, 0.
            for (int i = currentValue; i > 0; i--)
            {
                if (currentValue > 50)
                {
                    i -= 49;
                    currentValue -= 50;
                    yield return null;
                }
                else if (currentValue > 11)
                {
                    i -= 9;
                    currentValue -= 10;
                    yield return null;
                }
                else
                {
                    currentValue = currentValue - 1;
                    yield return null;
                }
                // Each step waits one frame and then 0.02 s before updating the text.
                yield return resetTime;
                counterText.text = currentValue.ToString();
            }
        }
        else
        {
            currentValue = 0;
            yield return resetTime;
            counterText.text = currentValue.ToString();
        }
    }
}
