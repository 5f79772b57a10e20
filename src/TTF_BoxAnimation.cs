/*
 * Swings target back and forth about z from its starting rotation. Each frame the amplitude
 * shrinks and the swing slows, until the angle falls to stopThreshold or stopTime seconds have
 * passed. Then the rotation snaps back to where it began.
 */
using UnityEngine;
using System.Collections;

public class TTF_BoxAnimation : MonoBehaviour
{
    public RectTransform target;
    public float initialAngle = 45f;
    public float dampingFactor = 0.99f;
    public float speed = 1.0f;
    public float stopThreshold = 0.01f;
    public float stopTime = 17f;
 
    private Quaternion initialRotation;
    private float currentAngle;
    private bool isSwinging = false;
 
    void Start()
    {
        if (target == null) return;

        initialRotation = target.rotation;
 
        currentAngle = initialAngle;

        StartSwinging();
    }

    public void StartSwinging()
    {
        if (isSwinging || target == null) return;

        isSwinging = true;

 
        StartCoroutine(SwingAndDamp());
    }
 
    private IEnumerator SwingAndDamp()
    {
        float elapsedTime = 0f; 
        float timeToStop = stopTime;

 
        while (Mathf.Abs(currentAngle) > stopThreshold && elapsedTime < timeToStop)
        {
 
            float angle = currentAngle * Mathf.Sin(speed * elapsedTime * Mathf.PI * 2);

 
            target.rotation = initialRotation * Quaternion.Euler(0, 0, angle);

 
            // The damping is applied once per frame, so the decay depends on frame rate: at 60
            // fps, 45 degrees falls to about 24.6 after one second.
            currentAngle *= dampingFactor;

 
            elapsedTime += Time.deltaTime;

 
            // This overwrites the speed field, and currentAngle is not reset either, so a later
            // StartSwinging begins from the slowed values.
            speed = Mathf.Lerp(speed, 0f, elapsedTime / timeToStop);

            yield return null;
        }

 
        target.rotation = initialRotation;
        isSwinging = false;
    }
}
