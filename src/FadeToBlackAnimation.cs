/*
 * Fades the plane to opaque on enter and back to transparent on exit, each over 0.4 seconds.
 */
using UnityEngine;

public class FadeToBlackAnimation : MonoBehaviour, ITransitionAnimation
{
    public RectTransform plane;

    public void ExecuteSceneTransitionAnimationEnter()
    {
        LeanTween.alpha(plane, 1, 0.4f);
    }

    public void ExecuteSceneTransitionAnimationExit()
    {
        LeanTween.alpha(plane, 0, 0.4f);
    }

    /// <summary>
    /// Returns the same 0.4 seconds that the enter tween lasts, so the two must change together.
    /// </summary>
    public float ReturnLengthOfEnterAnimation()
    {
        return 0.4f;
    }
}
