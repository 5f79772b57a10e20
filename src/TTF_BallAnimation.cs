/*
 * Moves ball to targetFrame's position while spinning it one way. After half a second it moves the
 * ball back to its starting position while spinning it the other way. isAnimating blocks a restart
 * until the return spin completes.
 */
using UnityEngine;

public class TTF_BallAnimation : MonoBehaviour
{
    public RectTransform ball;
    public RectTransform targetFrame;
    public float moveDuration = 1f;
    public float rotationSpeed = 360f;

    private Vector3 originalPosition;
    private bool isAnimating = false;
 
    void Start()
    {
        if (ball == null) return;
        if (targetFrame == null) return;

        // The world position is stored once, so every later run returns the ball to this same
        // spot.
        originalPosition = ball.position;
        StartAnimation();
    }

    public void StartAnimation()
    {
        if (isAnimating || ball == null || targetFrame == null) return;

        isAnimating = true;

 
        LeanTween.move(ball.gameObject, targetFrame.position, moveDuration)
            .setEase(LeanTweenType.easeInOutQuad)
            .setOnComplete(() =>
            { 
                LeanTween.delayedCall(0.5f, () =>
                {
 
                    LeanTween.move(ball.gameObject, originalPosition, moveDuration)
                        .setEase(LeanTweenType.easeInOutQuad);

 
                    LeanTween.rotateAround(ball.gameObject, Vector3.forward, -rotationSpeed, moveDuration)
                        .setEase(LeanTweenType.easeInOutQuad)
                        .setOnComplete(() =>
                        {
                            isAnimating = false; 
                        });
                });
            });

        // Starts together with the outward move and has the same duration and easing, so the spin
        // and the move end together.
        LeanTween.rotateAround(ball.gameObject, Vector3.forward, rotationSpeed, moveDuration)
            .setEase(LeanTweenType.easeInOutQuad);
    }
}
