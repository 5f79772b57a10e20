using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts down from timeRemaining each frame and clears isCounting at zero.
/// </summary>
public class TTF_CountdownTimer : MonoBehaviour
{
    [SerializeField]
    private TMP_Text timerText; // Reference to the UI Text for displaying the timer
    [SerializeField]
    private float timeRemaining = 180f; // Starting time in seconds (3 minutes)
    public bool isCounting = false;   // Flag to prevent multiple countdowns

    void Start()
    {
        // Start the countdown when the game begins
        StartCountdown();
    }

    public void StartCountdown()
    {
        // A second call while counting does not start another coroutine.
        if (!isCounting)
        {
            isCounting = true;
            StartCoroutine(Countdown());
        }
    }

    IEnumerator Countdown()
    {
        timerText.color = Color.red;

        while (timeRemaining > 0)
        {
            // Format and display the time remaining
            int minutes = Mathf.FloorToInt(timeRemaining / 60f);
            // Example: 125.7 seconds shows 02:05.
            int seconds = Mathf.FloorToInt(timeRemaining % 60f);
            timerText.text = $"Time : {minutes:D2}:{seconds:D2}"; // Update the displayed time

            // Uses scaled time, so pausing via timeScale pauses the countdown.
            timeRemaining -= Time.deltaTime; // Subtract the time passed since the last frame
            yield return null; // Wait for the next frame
        }

        // Time has run out
        timerText.text = "Time : 00:00"; // Ensure the text shows 00:00 at the end
        // Other scripts poll this flag to learn the time ran out.
        isCounting = false;
    }
}
