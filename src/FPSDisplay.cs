/*
 * Averages the frame rate over blocks of 30 frames and writes the result to the text, then starts
 * a new block.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Shows FPS for Debugging use.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public int avgFrameRate;
    public TMP_Text display_Text;
    private int counter;

    public void Update()
    {
        float current = 0;
        // Each frame's rate is cut to a whole number before summing; a 0.016 s frame gives 62, and
        // thirty such frames show 62 FPS.
        current = (int)(1f / Time.unscaledDeltaTime);
        avgFrameRate += (int)current;
        counter++;

        if (counter == 30)
        {
           display_Text.text = (avgFrameRate / counter).ToString() + " FPS";
            counter = 0;
            avgFrameRate = 0;
        }
    }
}
