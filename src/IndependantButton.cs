/*
 * Hover and click feedback for any UI object. On pointer enter it scales to 1.1 over 0.2 s with an
 * ease-in-circ curve and on exit returns to 1. A click plays an elastic tween back to 1. It
 * changes no state and triggers no action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class IndependantButton : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler
{
    [SerializeField]
    private const float animationTime = 0.2f;



   private void MouseEnterAnimation()
    {
        LeanTween.scale(this.gameObject, Vector3.one * 1.1f, animationTime).setEaseInCirc();

    }

    private void MouseExitAnimation()
    {
        LeanTween.scale(this.gameObject,Vector3.one, animationTime).setEaseInCirc();
    }

    private void ButtonClickedAnimation()
    {
        // 0.2 / 1.4 gives about 0.143 s, a quicker snap than the hover tweens.
        LeanTween.scale(this.gameObject,Vector3.one,animationTime / 1.4f).setEaseInElastic();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        MouseEnterAnimation();
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MouseExitAnimation();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ButtonClickedAnimation();
    }
}
