/*
 * Turns a pointer press on a UI button into a toggle. Each press flips isPressed, reports the
 * button's position among its siblings to the word list component, sets the Image to the visible
 * or hidden colour, and plays a short shrink-and-return scale pulse.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;


public class SimpleToggleButton : MonoBehaviour, IPointerDownHandler

{
    public WordListComponent wordListComponent;

    public bool isPressed = false;


    public Color VisibleColor = new Color(0.18f, 0.18f, 0.69f);
    public Color HiddenColor = new Color(1f, .5f, 0f);

    public void OnPointerClick()
    {
        isPressed = !isPressed;
        // The list receives the button's sibling index rather than an id, so reordering siblings
        // changes which entry a press refers to.
        wordListComponent.ButtonClick(transform.GetSiblingIndex());


        if (isPressed)
        {
            SetToVisible();
        }
        else
        {
            SetToHidden();
        }

        ButtonAnimation();

    }
    void ButtonAnimation()
    {
        // Cancelling running tweens and resetting the scale first stops rapid presses from
        // stacking pulses or leaving the button shrunk.
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.one;
        LeanTween.scale(gameObject, Vector3.one*0.88f,0.2f).setLoopPingPong(1);
    }
    public void SetToVisible()
    {
        gameObject.GetComponent<Image>().color = VisibleColor;
    }
    public void SetToHidden()
    {
        gameObject.GetComponent<Image>().color = HiddenColor;

    }

    public void OnPointerDown(PointerEventData eventData)
    {

        OnPointerClick();
    }
}
