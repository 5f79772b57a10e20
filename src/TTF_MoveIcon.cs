/*
 * On Start, endlessly bobs iconRect 10 units up and back and rocks it to a 5-degree Z rotation and
 * back, each leg taking 1 second with sine easing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTF_MoveIcon : MonoBehaviour
{
    public RectTransform iconRect;

    private void Start()
    {
        LeanTween.moveY(iconRect, iconRect.anchoredPosition.y + 10f, 1f)
            .setEase(LeanTweenType.easeInOutSine)
            .setLoopPingPong();

        LeanTween.rotateZ(iconRect.gameObject, 5f, 1f)
            .setEase(LeanTweenType.easeInOutSine)
            .setLoopPingPong();
    }
}
