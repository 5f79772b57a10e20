/*
 * Once StartGlowing is called, pulses the UIShadow's alpha between 1 and 0 in a ping-pong tween;
 * when the pointer enters, the pulse stops with the shadow at full alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Coffee.UIEffects;

public class GlowIndicator : MonoBehaviour, IPointerEnterHandler
{
    public float blinkSpeed;
    private UIShadow uiShadow;

    public void StartGlowing()
    {
        // The shadow is fetched here; before StartGlowing, OnPointerEnter has no shadow to show.
        uiShadow = GetComponent<UIShadow>();
        uiShadow.enabled = true;
        LeanTween.value(gameObject, ChangeUIShadowValue, 1, 0, blinkSpeed).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
    }

    void ChangeUIShadowValue(float _value)
    {
        Color color = uiShadow.effectColor;
        color.a = _value;
        uiShadow.effectColor = color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Cancels every LeanTween tween on this object, not only the pulse.
        LeanTween.cancel(gameObject);
        if (uiShadow == null) return;
        Color color = uiShadow.effectColor;
        color.a = 1;
        uiShadow.effectColor = color;
    }
}
