/*
 * Hover effect for a crystal button: on enter the image rises to local Y 340 and grows, the oval
 * grows, each light switches on, and CrystalHitbox2 moves and flattens; on exit the image drops
 * back to local Y 406.6 at unit scale, the text animation is ended and shown complete, and every
 * light switches off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuButtonCrystal : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public CanvasGroup mainCanvasGroup;
    public GameObject image;
    public GameObject oval;
    public TextAnimationWithCursor textAnimation;
    public GameObject SelectedClassScreen;
    public GameObject[] Lights;
    public RectTransform CrystalHitbox2;
    public void Awake()
    {
        // Pixels with alpha below 0.3 are ignored for pointer hits, so only the visible crystal
        // shape reacts.
        image.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.3f;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        LeanTween.scale(image, Vector3.one * 1.19f, 0.4f).setEaseOutSine();
        LeanTween.moveLocalY(image, 340, 0.4f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one * 1.19f, 0.2f).setEaseOutElastic();

        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].SetActive(true);
        }

        // Moves the anchored Y to -17.27 and halves the Y scale over 0.4 seconds; these tweens are
        // not cancelled on enter or exit.
        LeanTween.moveY(CrystalHitbox2, -17.27f, 0.4f);
        LeanTween.scaleY(CrystalHitbox2.gameObject, 0.5f, 0.4f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        LeanTween.moveLocalY(image, 406.6f, 0.3f).setEaseOutSine();
        LeanTween.scale(image, Vector3.one, 0.34f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one, 0.34f).setEaseOutSine();
        textAnimation.EndTyping();
        textAnimation.SetToCompleteText();

        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].SetActive(false);
        }

    }

}
