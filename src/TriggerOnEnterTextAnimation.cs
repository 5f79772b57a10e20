/*
 * The first pointer enter starts the text animation and then removes this component, so later
 * hovers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TriggerOnEnterTextAnimation : MonoBehaviour, IPointerEnterHandler
{
    public TextAnimationWithCursor textAnimation;
    public void OnPointerEnter(PointerEventData eventData)
    {
        textAnimation.StartAnimation();
        Destroy(this);
    }
}
