/*
 * Turns animatedObject to -171 degrees on Z over moveDuration seconds when ButtonStart is called;
 * when the tween completes, it hides that object, raises OnAnimatedObjectDeactivated, and then
 * shows animatedObject12.
 */
using UnityEngine;

public class RotateToNegativeZ : MonoBehaviour
{
    public GameObject animatedObject;
    public float moveDuration = 1.0f;
    public GameObject animatedObject12;
    public bool EnabeanimatedObject;
    public event System.Action OnAnimatedObjectDeactivated;

    public void ButtonStart()
    {
        RotateToTargetAngle();
    }

    void RotateToTargetAngle()
    {
        Vector3 targetAngles = new Vector3(0, 0, -171);
        LeanTween.rotate(animatedObject, targetAngles, moveDuration)
                 .setEase(LeanTweenType.easeInOutQuad)
                 .setOnComplete(OnRotationComplete);
    }

    void OnRotationComplete()
    {
        EnabeanimatedObject = false;

        if (!EnabeanimatedObject)
        {
            animatedObject.SetActive(false);
            OnAnimatedObjectDeactivated?.Invoke();
            // A handler of OnAnimatedObjectDeactivated that reactivates animatedObject keeps
            // animatedObject12 hidden.
            if (!animatedObject.activeInHierarchy)
            {
                animatedObject12.SetActive(true);
            }
        }
    }
}
