/*
 * Scene-transition animation built from four circles. On enter, c1 grows to ten times its scale
 * and then c2 shrinks to 0.30, while c3 and c4 rotate over 1 s. On exit, c2 shrinks briefly and c1
 * collapses before the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CirclesAnimation : MonoBehaviour,ITransitionAnimation
{

    public GameObject c1;
    public GameObject c2;
    public GameObject c3;
    public GameObject c4;
    public LeanTweenType tweeentype;
    public float enterTime=1.1f;

    public void ExecuteSceneTransitionAnimationEnter()
    {
        // The two appended 0.55 s scales run one after the other, so the sequence totals 1.1 s,
        // which matches the default of enterTime.
        LTSeq seq = LeanTween.sequence(true);
        seq.append(LeanTween.scale(c1.GetComponent<RectTransform>(), Vector3.one * 10, 0.55f).setEaseInCubic());
        seq.append(LeanTween.scale(c2.GetComponent<RectTransform>(), Vector3.one * 0.30f, 0.55f).setEaseInCubic());

        LeanTween.rotate(c3.GetComponent<RectTransform>(), Vector3.one * 180, 1f);
        LeanTween.rotate(c4.GetComponent<RectTransform>(), Vector3.one * -80, 1f);
    }

    public void ExecuteSceneTransitionAnimationExit()
    {
        LeanTween.scale(c2.GetComponent<RectTransform>(), Vector3.one * 0.2f, 0.2f).setEaseInCubic();
        // This is the longest exit tween (1 s), so destruction waits until c2's 0.2 s shrink is
        // long over.
        LeanTween.scale(c1.GetComponent<RectTransform>(), Vector3.one * 0.01f, 1).setEaseInCubic().setOnComplete(()=> Destroy());


    }

    public void Destroy()
    {
        DestroyImmediate(gameObject);
    }

    public float ReturnLengthOfEnterAnimation()
    {
        return enterTime;
    }
}
