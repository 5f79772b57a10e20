/*
 * Tilts this object to -30 degrees on Z and back, forever, with the duration and easing set in the
 * Inspector, starting in Start.
 */
using UnityEngine;

public class SpeakerAnimation : MonoBehaviour
{
    public LeanTweenType easetype;

    public float animationTime;

    public void Start()
    {
        SpeakerAnimation1();
    }
    public void SpeakerAnimation1()
    {
        LeanTween.rotateZ(gameObject, ((-30f)), animationTime).setLoopPingPong().setEase(easetype);
    }
}
