/*
 * Curtain-style scene transition using two panels. Enter places them at x ±2000 and slides them in
 * over 0.55 s with an Inspector-chosen ease, then tilts plane1. Exit slides both back out with a
 * second ease, undoes the tilt and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurtainsAnimation : MonoBehaviour,ITransitionAnimation
{
    public GameObject plane1;
    public GameObject plane2;
    public LeanTweenType tweeentype;
    public LeanTweenType tweeentype2;
    private float enterTime = 1f;

    public void ExecuteSceneTransitionAnimationEnter()
    {
        plane1.transform.localPosition = new Vector3(-2000, 93, 0);
        plane2.transform.localPosition = new Vector3(2000, 93, 0);


        LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-900, 60, 0), 0.55f).setEase(tweeentype);
        LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(1000, 60, 0), 0.55f).setEase(tweeentype);

        // A 0.2 s pause followed by a 0.25 s tilt, so the tilt ends at 0.45 s, before the 0.55 s
        // slide finishes.
        LTSeq seq = LeanTween.sequence(true);
        seq.append(0.2f);
        seq.append(LeanTween.rotateAround(plane1.GetComponent<RectTransform>(), Vector3.back, -4, 0.25f));


    }

    public void ExecuteSceneTransitionAnimationExit()
    {
        LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-2000,60,0), 0.45f).setEase(tweeentype2);
        LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(2000,60,0), 0.45f).setEase(tweeentype2).setOnComplete(()=>Destroy());
           // Rotating by +4 about the same axis reverses the -4 tilt applied on enter.
           LeanTween.rotateAround(plane1.GetComponent<RectTransform>(),Vector3.back,4,0.25f);


    }

    public void Destroy()
    {
        DestroyImmediate(gameObject);
    }

    public float ReturnLengthOfEnterAnimation()
    {
        // A fixed 1 s, which is longer than every enter tween (the longest is 0.55 s).
        return enterTime;
    }
}
