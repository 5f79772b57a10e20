/*
 * On pointer down, plays a 0.3-second punch tween that squeezes the button toward 0.8 scale and
 * the shadow toward 0.9, while pulsing the shadow's alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BounceButtonOnClick : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    GameObject button;
    [SerializeField]
    GameObject shadow;

    public void OnPointerDown(PointerEventData eventData)
    {
        float time = 0.3f;

        LeanTween.scale(button, Vector3.one*0.8f, time).setEasePunch();
        LeanTween.scale(shadow, Vector3.one * 0.9f, time).setEasePunch();
        LeanTween.alpha(shadow.transform as RectTransform, 1f, time).setEasePunch();

    }

}
