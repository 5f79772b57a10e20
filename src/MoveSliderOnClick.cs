/*
 * Pressing this image animates a slider toward its maximum with LeanTween. The speed is set by
 * leanSpeed in slider units per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoveSliderOnClick : MonoBehaviour, IPointerDownHandler
{
    public Slider slider;
    public float leanSpeed = 1000;

    private Image myImage;

    public void Awake()
    {
        myImage = GetComponent<Image>();
        // Clicks on pixels with alpha below 0.5 are ignored.
        myImage.alphaHitTestMinimumThreshold = 0.5f;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        float timeToAnimate;
        // Below 80% of max, the slider eases straight to max. For example, max 1000, value 200 and
        // speed 1000 give 0.8 s.
        if (slider.value < slider.maxValue * 0.8f)
        {
            timeToAnimate = (slider.maxValue - slider.value) / leanSpeed;
            LeanTween.value(slider.value, slider.maxValue, timeToAnimate).
                setOnUpdate((float _value) =>
                {
                    slider.value = _value;
                }).setEaseOutCirc();
        }
        else
        {
            // At or above 80%, the slider first moves back to the 80% mark and then takes 2 s to
            // reach max. For example, value 900 takes 0.1 s back to 800.
            timeToAnimate = (slider.value - slider.maxValue * 0.8f) / leanSpeed;
            LeanTween.value(slider.value, slider.maxValue * 0.8f, timeToAnimate).
              setOnUpdate((float _value) =>
              {
                  slider.value = _value;
              }).setOnComplete(() =>
              {
                  LeanTween.value(slider.value, slider.maxValue, 2f).
              setOnUpdate((float _value) =>
              {
                  slider.value = _value;
              }).setEaseInOutCirc();
              });

        }
    }
}
