/*
 * Spins target about its own up axis, slowing linearly from initialSpeed degrees per second to
 * zero over slowDownDuration. It then turns the target back to its starting rotation over
 * returnDuration. isRotating blocks a restart until the return ends.
 */
using UnityEngine;

public class TTF_SurfAnimation : MonoBehaviour
{
    public RectTransform target;
    public float initialSpeed = 360f;
    public float slowDownDuration = 2f;
    public float returnDuration = 1f;

    private Quaternion initialRotation;
    private bool isRotating = false;

    void Start()
    {
        if (target == null) return;

        initialRotation = target.rotation;
 
        StartRotation();
    }
    
    public void StartRotation()
    {
        if (isRotating || target == null) return;

        isRotating = true;
 
        StartCoroutine(RotateAndSlowDown());
    }
 
    private System.Collections.IEnumerator RotateAndSlowDown()
    {
        float elapsedTime = 0f;
        float currentSpeed = initialSpeed;

        while (elapsedTime < slowDownDuration)
        {
            float t = elapsedTime / slowDownDuration;
            // With initialSpeed 360 and a 2 s slowdown, the speed is 180 at 1 s and the total turn
            // is about 360 degrees.
            currentSpeed = Mathf.Lerp(initialSpeed, 0f, t);

            target.Rotate(Vector3.up, currentSpeed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        currentSpeed = 0f;
 
        // Yielding a nested enumerator runs it to the end first, so isRotating clears only after
        // the return is done.
        yield return ReturnToInitialRotation();

        isRotating = false;
    }
     
    private System.Collections.IEnumerator ReturnToInitialRotation()
    {
        Quaternion startRotation = target.rotation;
        float elapsedTime = 0f;

        while (elapsedTime < returnDuration)
        {
            float t = elapsedTime / returnDuration;
            // Interpolates from the rotation at the start of the return. The loop ends just before
            // t reaches 1, so the line after it snaps to the exact start.
            target.rotation = Quaternion.Lerp(startRotation, initialRotation, t);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        target.rotation = initialRotation;
    }
}
