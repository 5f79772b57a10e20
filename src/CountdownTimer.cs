/*
 * Counts down from startTime in whole seconds and writes the minutes and seconds to timerText each
 * second. At zero it shows a final message and notifies the first object found, inactive ones
 * included, that implements ITimerEnded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CountdownTimer : MonoBehaviour
{
    [SerializeField]
    TMP_Text timerText;
    [SerializeField]
    float startTime = 120;

    IEnumerator TimerCoroutine;
    ITimerEnded scriptToNotifyWhenTimeEnds;
    

    public void StartTimer()
    {
        
        // Reuses one enumerator, so starting again after StopTimer continues from where it stopped
        // rather than from startTime.
        if(TimerCoroutine == null)
        {
            TimerCoroutine = Timer_coroutine();
        }
        StartCoroutine(TimerCoroutine);

    }

    public void StopTimer()
    {
        if (TimerCoroutine != null)
        {
            StopCoroutine(TimerCoroutine);
        }

    }
    IEnumerator Timer_coroutine()
    {
        float currentTime = startTime;
        while (currentTime > 0)
        {
            int minutes = Mathf.FloorToInt(currentTime / 60);
            // For 75 s this gives 1 and 15, shown as 1:15. {1:00} pads seconds to two digits, so
            // 65 s shows 1:05.
            int seconds = Mathf.FloorToInt(currentTime % 60);
            timerText.text = string.Format("Time Left: {0:0}:{1:00}", minutes, seconds);

            yield return new WaitForSeconds(1f);

            currentTime -= 1f;
        }

        timerText.text = "Times: 0:00";

        //search through all scripts for the one to notify when time ends

        foreach (MonoBehaviour mono in FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None))
        {
            if (mono is ITimerEnded)
            {
                scriptToNotifyWhenTimeEnds = (ITimerEnded)mono;
                break;
            }
        }

        scriptToNotifyWhenTimeEnds.TimerHasEnded();

    }



}
