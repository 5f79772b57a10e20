/*
 * Drives a credits panel through the four WindowState values. Each press of the credits button
 * toggles it: opening slides BlackScreen with LeanTween, then starts the music and scrolls
 * CreditsText. After a fixed delay, CloseWindow hides the whole object. TweenID holds the panel
 * tween so a reversal can cancel it, and ChangeState advances Opening or Closing to its final
 * state when a tween completes.
 */
using UnityEngine;

class CreditsController : MonoBehaviour
{
    public LeanTweenType easetype;
    public WindowState thisWindow;
    int TweenID, textTweenID;
    public RectTransform BlackScreen, CreditsText;
    /// <summary>
    /// Every time the object is enabled, the toggle runs, so from Closed it begins opening.
    /// </summary>
    public void OnEnable()
    {
        CreditButtonPressed();
    }
    public void CreditButtonPressed()
    {
        if (thisWindow == WindowState.Closed || thisWindow == WindowState.Closing)
        {

            OpenMyPanel();
        }
        else
        {

            CloseMyPanel();
        }
       // This runs after either branch, so every press stops the scroll and the audio and puts the
       // text back at zero.
       LeanTween.cancel(textTweenID);
        GetComponent<AudioSource>().Stop();
        CreditsText.anchoredPosition = Vector2.zero;
    }
    public void CloseMyPanel(bool closeInstantly = false)
    {
        switch (thisWindow)
        {
            case WindowState.Opened:
                thisWindow = WindowState.Closing;
                if (closeInstantly)
                {
                    // A zero duration means ChangeState runs at once.
                    TweenID = LeanTween.moveX(BlackScreen, 0, 0).setOnComplete(ChangeState).setEaseInCubic().id;

                    break;
                }                TweenID = LeanTween.moveX(BlackScreen, 0, .7f).setOnComplete(ChangeState).setEaseInCubic().setDelay(.2f).id;
                break;
            case WindowState.Opening:
                // Cancel the opening tween first, so its completion does not reach Opened or call
                // PlayTitles.
                LeanTween.cancel(TweenID);
                thisWindow = WindowState.Closing;
                TweenID = LeanTween.moveX(BlackScreen, 0, .6f).setOnComplete(ChangeState).id;
                break;
            default:
                break;
        }
    }
    public void OpenMyPanel()
    {

        switch (thisWindow)
        {
            case WindowState.Closed:
                thisWindow = WindowState.Opening;

                TweenID = LeanTween.moveX(BlackScreen, 0, .6f).setEase(easetype).setOnComplete(() => { ChangeState(); PlayTitles(); }).id;
                break;
            case WindowState.Closing:
                LeanTween.cancel(TweenID);
                thisWindow = WindowState.Opening;

                TweenID = LeanTween.moveX(BlackScreen, 0, .6f).setOnComplete(ChangeState).id;
                break;


            default:
                break;
        }
    }
    public void PlayTitles()
    {

        GetComponent<AudioSource>().Play();
        textTweenID = LeanTween.moveY(CreditsText, 1511, 20f).id;
        // The close fires 4 seconds after the 20-second scroll ends. It sets Closed directly,
        // without running a tween.
        Invoke("CloseWindow", 24f);
    }
    public void ChangeState()
    {
        if (thisWindow == WindowState.Closing)
        {
            thisWindow = WindowState.Closed;

        }
        else if (thisWindow == WindowState.Opening)
        {
            thisWindow = WindowState.Opened;

        }
    }
    void CloseWindow()
    {
        thisWindow = WindowState.Closed;
        gameObject.SetActive(false);
    }
}
