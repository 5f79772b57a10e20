using UnityEngine;

/// <summary>
/// Slides the panel between Y 0 (closed) and Y 78 (open). thisWindow blocks a repeat command while
/// a tween of the same direction is still running.
/// </summary>
public class TogglePanel : MonoBehaviour
{
    public LeanTweenType easetype;//curve type used in the tween
    public WindowState thisWindow;
    private int TweenID;//use to cancel a tween


    public void CloseMyPanel(bool closeInstantly = false)
    {
        // Children tagged "IgnoreMe" stay visible while the panel closes.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).tag != "IgnoreMe")
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

        }

        // Calls made while Closed or Closing fall through the switch and do nothing.
        switch (thisWindow)
        {
            case WindowState.Opened:


                thisWindow = WindowState.Closing;
                if (closeInstantly)
                {
                    // A duration of zero still finishes through LeanTween, so ChangeState is what
                    // sets Closed.
                    TweenID = LeanTween.moveY(GetComponent<RectTransform>(), 0, 0f).setOnComplete(ChangeState).setEaseInCubic().id;

                }
                else
                {
                    TweenID = LeanTween.moveY(GetComponent<RectTransform>(), 0, 0.7f).setOnComplete(ChangeState).setEaseInCubic().setDelay(0.2f).id;
                }




                break;

            case WindowState.Opening:
                // The tween running the other way is cancelled first, so the two do not fight over
                // Y. Its ChangeState never fires.
                LeanTween.cancel(TweenID);
                thisWindow = WindowState.Closing;

                TweenID = LeanTween.moveY(GetComponent<RectTransform>(), 0, .6f).setOnComplete(ChangeState).id;
                break;
        }
    }

    public void OpenMyPanel()
    {
        switch (thisWindow)
        {
            case WindowState.Closed:

                thisWindow = WindowState.Opening;
                TweenID = LeanTween.moveY(GetComponent<RectTransform>(), 78, .6f).setEase(easetype).setOnComplete(ChangeState).id;

                break;

            case WindowState.Closing:
                LeanTween.cancel(TweenID);
                thisWindow = WindowState.Opening;
                TweenID = LeanTween.moveY(GetComponent<RectTransform>(), 78, .6f).setOnComplete(ChangeState).id;
                break;
        }
    }
    /// <summary>
    /// This is the only place Opening or Closing settles into Opened or Closed.
    /// </summary>
    public void ChangeState() //This is necessary so that if an open close command occurs when the panel is still moving it stops the opposite actions and only allows an opposite action after the panel has finished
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
}
