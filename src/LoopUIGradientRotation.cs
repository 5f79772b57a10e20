/*
 * Sweeps the gradient's rotation from -180 to 180 over one second, restarting each loop while
 * enabled, and cancels that tween when disabled.
 */
using UnityEngine;
using Coffee.UIEffects;

public class LoopUIGradientRotation : MonoBehaviour
{
    [SerializeField]
    private UIGradient gradient;

    /// <summary>
    /// -1 means no tween has been started.
    /// </summary>
    private int ID = -1;

    public void OnEnable()
    {
        ID = LeanTween.value(gameObject, ChangeRotation, -180, 180, 1).setLoopClamp().id;
    }

    public void OnDisable()
    {
        if (ID != -1)
            LeanTween.cancel(ID);
    }

    private void ChangeRotation(float value)
    {
        gradient.rotation = value;
    }
}
