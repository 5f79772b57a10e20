/*
 * A fill bar that empties over a given number of seconds, then hides itself and sets
 * timeDelayComplete for callers that poll it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DelayBar : MonoBehaviour, IPointerDownHandler
{
    public Image myImage;
    public Image backFill;
    public bool timeDelayComplete;

    public void CountDown(int time)
    {
        timeDelayComplete = false;
        myImage.fillAmount = 1;

        myImage.enabled = true;
        if (backFill)  backFill.enabled = true;

        LeanTween.value(gameObject, ShrinkBar, 1, 0, time).setOnComplete(HideMe);
    }

    void ShrinkBar(float val)
    {
        myImage.fillAmount = val;
    }

    void HideMe()
    {
        myImage.enabled = false;
        if (backFill) backFill.enabled = false;
        timeDelayComplete = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A click ends the wait early: this object's tweens are cancelled, and the bar is hidden
        // and marked complete at once.
        LeanTween.cancel(gameObject);
        HideMe();
    }
}
