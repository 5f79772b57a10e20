using UnityEngine;

/// <summary>
/// Shows the alternative-video button once the video window is open. It hands itself to every
/// NotifyAlternativeVideoButtonController in the loaded scenes, whose press calls
/// VideoButtonPressed two seconds later.
/// </summary>
public class AlternativeButtonController : MonoBehaviour
{
    public GameObject alternativeVideoButton;

    public void Start()
    {
        foreach (NotifyAlternativeVideoButtonController notifier in FindObjectsByType<NotifyAlternativeVideoButtonController>(FindObjectsInactive.Include, FindObjectsSortMode.None))
        {
            notifier.alternativeButtonController = this;
        }
    }

    /// <summary>
    /// The same press can open or close the video window, so the button follows whichever window
    /// is showing by then.
    /// </summary>
    public void VideoButtonPressed()
    {
        alternativeVideoButton.SetActive(VisibleWindowModel_static.VisibleWindow == VisibleWindows.Video);
    }
}
