/*
 * Hover effect: on enter the image and oval grow and each internal button rotates to 0 degrees on
 * X; on exit both return to unit scale and the buttons rotate to 90 degrees. Tweens on each object
 * are cancelled first, so an enter tween and an exit tween never run on it at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuButtonCJ : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject image;
    public GameObject oval;
    public void Awake()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        LeanTween.scale(image, Vector3.one * 1.2f, 0.8f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one * 1.3f, 0.5f).setEaseOutElastic();

        for (int i = 0;i < InternalButtons.Length; i++)
        {
            LeanTween.cancel(InternalButtons[i]);
            // Enter takes 0.7 seconds with cubic easing; exit takes 0.34 seconds with default
            // easing.
            LeanTween.rotateX(InternalButtons[i].gameObject, 0, 0.7f).setEaseOutCubic();
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        LeanTween.scale(image, Vector3.one, 0.34f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one, 0.34f).setEaseOutSine();

        for (int i = 0; i < InternalButtons.Length; i++)
        {
            LeanTween.cancel(InternalButtons[i]);
            LeanTween.rotateX(InternalButtons[i].gameObject, 90, 0.34f);
        }

    }
    /// <summary>
    /// Every entry is rotated on both enter and exit; an empty array leaves only the scale effect.
    /// </summary>
    public GameObject[] InternalButtons;
}
