/*
 * Awake sets the object's scale to StartingScale. It then tweens to FinalScale with cubic in-out
 * easing after ScaleTimeDelay, either in Start when TriggerOnStart is set or when LeanTween_Scale
 * is called. With the default values it grows from zero to full size.
 */
using UnityEngine;

public class LeanTweenScale : MonoBehaviour  // tweens scale

{
    public Vector3 StartingScale = Vector3.zero;
    public Vector3 FinalScale = Vector3.one;
    public float ScaleTransitionTime = 1;  // Time (In seconds) of the scale tween animation

    public float ScaleTimeDelay;

    public bool TriggerOnStart;

    public bool loop;

    public void Awake() 
    {
        transform.localScale = StartingScale;
    }

    public void Start()
    {
        if (TriggerOnStart)
        {
            LeanTween_Scale();
        }
    }


    public void LeanTween_Scale()
    {

        if (loop)
        {
            // In loop mode the tween bounces between the two scales with a loop count of 4 instead
            // of looping forever.
            LeanTween.scale(gameObject, FinalScale, ScaleTransitionTime).setEaseInOutCubic().setDelay(ScaleTimeDelay).setLoopPingPong(4);
        }
        else
        {
            LeanTween.scale(gameObject, FinalScale, ScaleTransitionTime).setEaseInOutCubic().setDelay(ScaleTimeDelay);
        }
        
    }

}
