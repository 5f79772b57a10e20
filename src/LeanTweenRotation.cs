/*
 * While the object is enabled, spins it endlessly around Z, one full turn every 0.36 s at constant
 * speed. Disabling cancels the tween by its unique id.
 */
using UnityEngine;

public class LeanTweenRotation : MonoBehaviour
{
    private LTDescr rotationTween;


    private void OnEnable()
    {
        Rotate();
    }

    private void OnDisable()
    {
        if(rotationTween!=null)
        {
            LeanTween.cancel(rotationTween.uniqueId);
        }
        
    }

    private void Rotate()
    {
        // setLoopClamp with repeat -1 restarts each turn from the beginning, so the spin never
        // reverses.
        rotationTween = LeanTween.rotateAround(gameObject, Vector3.forward, 360f, 0.36f).setEase(LeanTweenType.linear).setLoopClamp().setRepeat(-1);

    }



}
