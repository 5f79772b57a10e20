using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the current and the previous screen resolution. ChangeInWindow runs on the
/// ResolutionChecker that saw a size change; it waits for the frame to finish so a burst of
/// changes is read once, then records the new resolution if it differs.
/// </summary>
public class ScreenResolution : MonoBehaviour
{
    public bool coroutineIsRunning;
    public Vector2 CurrentResolution;
    public Vector2 PastResolution;

    public IEnumerator ChangeInWindow()
    {
        coroutineIsRunning = true;
        yield return new WaitForEndOfFrame();

        Vector2 resolution = new Vector2(Screen.width, Screen.height);
        if (resolution != CurrentResolution)
        {
            PastResolution = CurrentResolution;
            CurrentResolution = resolution;
        }
        coroutineIsRunning = false;
    }
}
