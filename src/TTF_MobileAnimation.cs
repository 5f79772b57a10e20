/*
 * On Start, shakes mobileRect sideways with LeanTween. Once the shake ends, it puts the rect back
 * at its starting position and fades the vibrate RawImage's alpha to 0 over 0.9 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTF_MobileAnimation : MonoBehaviour
{
    [SerializeField] private RectTransform mobileRect;
    [SerializeField] private float shakeIntensity; 
    [SerializeField] private float shakeDuration;
    [SerializeField] private GameObject vibrate;
    [SerializeField] private GameObject PanelButtons;

    private void Start()
    {
        ShakeMobile();
    }

    private void ShakeMobile()
    {
        if (mobileRect == null) return;

        Vector3 originalPosition = mobileRect.anchoredPosition;

        // Each leg lasts a tenth of shakeDuration, and setLoopPingPong(10) repeats the
        // back-and-forth ten times. For example, a shakeDuration of 1 gives 0.1-second legs.
        LeanTween.moveX(mobileRect, originalPosition.x + shakeIntensity, shakeDuration * 0.1f)
            .setEase(LeanTweenType.easeShake)
            .setLoopPingPong(10) 
            .setOnComplete(() =>
            {
                mobileRect.anchoredPosition = originalPosition; 
                ChangeVibrateAlpha(0f, 0.9f);
            });
    }

    private void ChangeVibrateAlpha(float targetAlpha, float duration)
    {
        if (vibrate == null) return;

        RawImage rawImage = vibrate.GetComponent<RawImage>();
        if (rawImage != null)
        {
            // currentColor is a struct copy captured by the update callback, so only its alpha
            // changes each frame while RGB stays at the values read here.
            Color currentColor = rawImage.color;

            LeanTween.value(gameObject, currentColor.a, targetAlpha, duration)
                .setOnUpdate((float alpha) =>
                {
                    currentColor.a = alpha;
                    rawImage.color = currentColor;
                });
        }
    }
}
