/*
 * Decoder key that sends its sibling index to the logic as the letter index, so child order under
 * its parent must match CharsInDecoder. Hovering raises its indicator, tints it cyan and enlarges
 * its letter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class NumbersToLetters_DecoderButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Color defaultButtonColor = Color.white;
    public NumbersToLettersLogic logic;
    GameObject indicator;
    RawImage myImage;
    GameObject letter;
    public void Awake()
    {
        indicator = transform.GetChild(0).gameObject;
        myImage = transform.GetChild(1).GetComponent<RawImage>();
        letter = myImage.transform.GetChild(0).gameObject;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        logic.DecoderButtonPressed(this.transform.GetSiblingIndex());
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Running tweens on each object are cancelled first, so rapid enter and exit do not stack.
        // The exit handler snaps everything back almost at once.
        LeanTween.cancel(indicator);
        LeanTween.moveLocalY(indicator, 20f, 0.2f);
        myImage.color = Color.cyan;
        LeanTween.cancel(letter);
        LeanTween.scale(letter, Vector3.one * 1.34f, 0.2f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(indicator);
        LeanTween.moveLocalY(indicator, 0f, 0.01f);
        myImage.color = Color.white;
        LeanTween.cancel(letter);
        letter.transform.localScale = Vector3.one;
    }
}
