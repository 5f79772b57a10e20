/*
 * Fades this object's Image alpha with LeanTween each time the object is enabled. A coroutine
 * waits one frame, fetches the Image, snaps its alpha to startValue and waits delayValue seconds.
 * It then starts a value tween from startValue to EndValue that feeds ChangeAlpha, either
 * ping-ponging or repeating.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageAlpha : MonoBehaviour
{
    public float EndValue = 1f;
    public float transitionTime = 0.6f;
    public bool pingpongLoop = true;
    [Tooltip("-1 for infinite")]
    public int numberOfLoops;

    public float startValue;
    public float delayValue;

    WaitForSeconds tweenTime;
    Image myImage;
    Color tempColor;
    /// <summary>
    /// Id of the running tween, or -1 before one has been started, so a re-enable can cancel the
    /// old tween instead of stacking a second one.
    /// </summary>
    int alphaTweenId = -1;

    public void OnEnable()
    {
        if (alphaTweenId != -1) LeanTween.cancel(alphaTweenId);
        StartCoroutine(TextAlphaChange());
    }

    IEnumerator TextAlphaChange()
    {
        yield return null;
        myImage = GetComponent<Image>();

        Color temp =  myImage.color;
        temp.a = startValue;
        myImage.color = temp;

        yield return new WaitForSeconds(delayValue);

        if (pingpongLoop)
        {
            alphaTweenId = LeanTween.value(gameObject, ChangeAlpha, startValue, EndValue, transitionTime).setLoopPingPong(numberOfLoops).id;
        }
        else
        {
            alphaTweenId = LeanTween.value(gameObject, ChangeAlpha, startValue, EndValue, transitionTime).setLoopCount(numberOfLoops).id;
        }
    }

    /// <summary>
    /// Only the alpha channel changes, so the Image keeps the red, green and blue it was given.
    /// </summary>
    void ChangeAlpha(float val)
    {
        tempColor = myImage.color;
        tempColor.a = val;
        myImage.color = tempColor;
    }
}
