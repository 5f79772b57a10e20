/*
 * At start, slides target horizontally to targetX and then, when that finishes, slides target_KIDS
 * to KIDS_targetX. In parallel, NowVoteRect moves to y 15.57 after a 10 second delay. All tweens
 * ignore the time scale, so they still run when it is 0, and nothing runs if target is unassigned.
 */
using UnityEngine;

public class TTF_salesAnimationPerson : MonoBehaviour
{
    [SerializeField] private RectTransform target;

    [SerializeField] private RectTransform target_KIDS;  // A new RectTransform for UI animation

    [SerializeField] private float duration;
    [SerializeField] private float targetX = 829f;
    [SerializeField] private float KIDS_targetX = -18f;

    [SerializeField] private RectTransform NowVoteRect;


    private Vector2 originalPosition;

    void Start()
    {
        if (target != null)
        {
            originalPosition = target.anchoredPosition;
            MoveAndStop();
        }
    }

    void MoveAndStop()
    {
        // Move the UI element to the target position
        LeanTween.moveX(target, targetX, duration).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true).setOnComplete(MoveKids); ;

        // The 10 second delay counts from Start, not from the end of the first move.
        LeanTween.moveY(NowVoteRect, 15.57f, duration).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true).setDelay(10);
    }

    void MoveKids()
    {
        if (target_KIDS != null)
        {
            LeanTween.moveX(target_KIDS, KIDS_targetX, duration).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true); 
        }
    }
}
