/*
 * On Start, scales the object from its current scale to enlarged and back forever, each leg taking
 * 1.3 seconds with the chosen ease.
 */
using UnityEngine;

public class EnlargeAnimation : MonoBehaviour
{
    private const float pinAnimationTime = 1.3f;
    public LeanTweenType easeType;
    public Vector3 enlarged = Vector3.one * 1.04f;
    private LTDescr loopingAnimation;

    public void Start()
    {
        loopingAnimation = LeanTween.scale(gameObject, enlarged, pinAnimationTime).setEase(easeType).setLoopPingPong();
    }
}
