/*
 * While enabled, pulses this object's x and y scale toward scaleValue and back, taking one second
 * each way. The first press cancels the pulse and removes the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TweenBreathUntilMouseClick : MonoBehaviour, IPointerDownHandler
{
    public float scaleValue = 1.04f;
    public void OnPointerDown(PointerEventData eventData)
    {
        LeanTween.cancel(gameObject);
        // Removing the component also runs OnDisable, which resets the scale to one.
        Destroy(this);

    }
    public void OnEnable()
    {


        // Z stays 1; with 1.04, the object swells by 4% and shrinks back, repeating.
        LeanTween.scale(gameObject, new Vector3(scaleValue, scaleValue, 1f), 1f).setLoopPingPong().setEaseInOutCubic();

    }

    public void OnDisable()
    {


        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.one;
    }
}
