/*
 * Animates a two-child button: child 0 is the shadow and child 1 the button image, so the
 * hierarchy order matters. Hover scales the button by ScaleFactor and moves the shadow to
 * shadowPos2. A press plays punch tweens with the shadow heading to shadowPos3, and 0.4 s later
 * everything returns to rest, using the shadow position captured in Awake. With isOneUse set, the
 * button stays pressed and stops receiving raycasts after its first press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonWithShadow : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool isOneUse = true;

    Vector3 shadowPos1;
    [SerializeField]
    Vector3 shadowPos2;
    [SerializeField]
    Vector3 shadowPos3;

    Image buttonImage;

    public float ScaleFactor = 1.04f;
    public bool isPressed;

    WaitForSeconds pointOne = new WaitForSeconds(.1f);
    GameObject button;
    GameObject shadow;


    public void Awake()
    {
        shadow = transform.GetChild(0).gameObject;
        button = transform.GetChild(1).gameObject;
        buttonImage = button.GetComponent<Image>();
        // Pixels of the button image with alpha below 0.1 ignore clicks.
        buttonImage.alphaHitTestMinimumThreshold = .1f;
        shadowPos1 = shadow.transform.GetComponent<RectTransform>().anchoredPosition;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isPressed == false)
        {
            isPressed = true;
            LeanTween.scale(button, Vector3.one * 0.8f, 1f).setEasePunch();
            LeanTween.moveLocal(shadow, shadowPos3, 1f).setEasePunch();
            LeanTween.alpha(shadow.transform as RectTransform, 1f, 1f).setEasePunch();
            // This cuts the 1-second punch short at 0.4 s, because ExitAnimation cancels the
            // running tweens.
            Invoke("ChangeButtonState", 0.4f);
        }
    }

    void ChangeButtonState()
    {
        if (isOneUse)
        {
            // isPressed stays true here, so the hover and exit handlers do nothing from now on.
            buttonImage.raycastTarget = false;
        }
        else
        {
            isPressed = false;
        }
        ExitAnimation();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isPressed == false)
        {
            LeanTween.cancel(button);
            LeanTween.cancel(shadow);
            LeanTween.scale(button, Vector3.one * ScaleFactor, 0.2f);
            LeanTween.moveLocal(shadow, shadowPos2, 0.2f);
            LeanTween.alpha(shadow.transform as RectTransform, 0.3f, 0.2f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isPressed == false)
        {
            ExitAnimation();
        }
    }

    void ExitAnimation()
    {
        LeanTween.cancel(button);
        LeanTween.cancel(shadow);

        LeanTween.scale(button, Vector3.one, 0.12f);
        LeanTween.moveLocal(shadow, shadowPos1, 0.12f);
        LeanTween.alpha(shadow.transform as RectTransform, 1f, 0.1f);
    }
}
