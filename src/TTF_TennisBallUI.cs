/*
 * Drops tennisBall to the floor's height, then bounces it bounceHeight above the floor and back
 * down four times, then cancels its tweens. Each tween's completion callback starts the next one,
 * so control passes between OnBallHitFloor and OnBallBounceEnd.
 */
using UnityEngine;

public class TTF_TennisBallUI : MonoBehaviour
{
    public GameObject tennisBall;
    public GameObject floor;
    public float fallTime = 2f;
    public float bounceHeight = 2f;

    /// <summary>
    /// Counts bounces started. Once it reaches 4, OnBallBounceEnd ends the chain.
    /// </summary>
    private int bounceCount = 0;
    private bool isBouncing = true;

    void Start()
    {
        StartFall();
    }

    private void StartFall()
    { 
        Vector3 fallPosition = new Vector3(tennisBall.transform.position.x, floor.transform.position.y, tennisBall.transform.position.z);;
  
        LeanTween.move(tennisBall, fallPosition, fallTime)
            .setEase(LeanTweenType.easeInQuad)
            .setOnComplete(OnBallHitFloor);
    }

    private void OnBallHitFloor()
    {
        if (isBouncing && bounceCount < 4)
        {
            bounceCount++; 
 
            Vector3 bounceUp = new Vector3(tennisBall.transform.position.x, floor.transform.position.y + bounceHeight, tennisBall.transform.position.z);
            // Every rise takes 0.5 s. The falls take fallTime, except the last fall, which takes
            // 0.5 s.
            LeanTween.move(tennisBall, bounceUp, 0.5f)
                .setEase(LeanTweenType.easeOutQuad)
                .setOnComplete(OnBallBounceEnd);
        }
        else
        {
            StopBallMovement();
        }
    }

    private void OnBallBounceEnd()
    { 
        if (bounceCount < 4)
        {
 
            Vector3 fallBack = new Vector3(tennisBall.transform.position.x, floor.transform.position.y, tennisBall.transform.position.z);
            LeanTween.move(tennisBall, fallBack, fallTime)
                .setEase(LeanTweenType.easeInQuad)
                .setOnComplete(OnBallHitFloor);
        }
        else
        {
 
            Vector3 finalStopPosition = new Vector3(tennisBall.transform.position.x, floor.transform.position.y, tennisBall.transform.position.z);
            LeanTween.move(tennisBall, finalStopPosition, 0.5f)
                .setEase(LeanTweenType.easeInQuad)
                .setOnComplete(StopBallMovement);
        }
    }

    private void StopBallMovement()
    {
        isBouncing = false;
        // Cancels any tweens still attached to the ball.
        LeanTween.cancel(tennisBall);  
    }
}
