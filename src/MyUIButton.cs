/*
 * Generic toolbar button that tints a RawImage on myButton and the RawImage on its first child.
 * Hovering switches to the highlighted colour and, after 0.7 s, opens an info bubble for about 3
 * s; leaving restores the normal colour and hides the bubble. A click paints the toggled colour
 * and blocks raycasts. If EnableInteractionAfterClick is set, the end of the click tween restores
 * both interaction and the normal button colour. Complain shakes the button sideways unless a
 * shake is already running, and isToggleOn reports false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MyUIButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public InteractionGroupInfo genericButtoninfo;
    public int ID;
    [SerializeField]
    private Texture icon;
    [HideInInspector]
    public RawImage iconRenderer;
    [HideInInspector]
    public RawImage buttonRenderer;
    public bool EnableInteractionAfterClick;
    [SerializeField]
    private bool isActive = true;
    public GameObject myButton;
    [SerializeField]
    private LeanTweenType easeType;
    private const float transformTime = 0.25f;




    public GameObject InfoBubble;
    private IEnumerator InfoCoroutine;
    private float timecounter;
    /// <summary>
    /// Set while a shake runs so that overlapping Complain calls do not stack tweens;
    /// ComplainingComplete clears it.
    /// </summary>
    private bool isComplaining=false;

    IEnumerator ShowInfo_coroutine()
    {
        timecounter = Time.time;
        // Waits 0.7 s after the pointer enters; stopping the coroutine in this time keeps the
        // bubble hidden.
        while(Time.time < timecounter + 0.7f)
        {
            yield return null;
        }
        InfoBubble.SetActive(true);
        LTSeq expandSequence = LeanTween.sequence(true);
        expandSequence.append(LeanTween.scaleX(InfoBubble,1,0.16f));
        expandSequence.append(3f);
        expandSequence.append(LeanTween.scaleX(InfoBubble,0,0.16f));
        yield return null;

    }

    /// <summary>
    /// myButton must be assigned and must have a RawImage child at index 0 before any colour method
    /// runs.
    /// </summary>
    public void Awake()
    {
        buttonRenderer = myButton.GetComponent<RawImage>();
        iconRenderer = myButton.transform.GetChild(0).GetComponent<RawImage>();
    }

    public bool isToggleOn()
    {
        return false;
    }

    public void TurnOffButton()
    {
        DisableInteraction();
        SetButtonToGray();

    }

    public void TurnOnButton()
    {
        EnableInteraction();
        SetButtonToNormal();
    }

    private void DisableInteraction()
    {
        isActive = false;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    private void EnableInteraction()
    {
        isActive = true;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = true;
        // Also resets the button colour, which clears the toggled tint left by a click; the icon
        // colour is not touched.
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
    }

    public void Complain()
    {
        if (!isComplaining)
        {
            isComplaining = true;

            // Tweens myButton's local position toward (10, 0, 0) over 0.125 s and ping-pongs for a
            // loop count of 3. When the loops end, ComplainingComplete allows the next shake.
            LeanTween.moveLocal(myButton, Vector3.right * 10, transformTime/2).setLoopPingPong(3).setOnComplete(ComplainingComplete);
        }
    }

    private void ComplainingComplete()
    {
        isComplaining = false;
    }

    private void SetButtonToGray()
    {
        buttonRenderer.color = genericButtoninfo.disabledButtonColor;
        iconRenderer.color = genericButtoninfo.disabledIconColor;
    }

    private void SetButtonToNormal()
    {
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
            iconRenderer.color = genericButtoninfo.normalIconColor;
    }

    private void MouseEnterAnimation()
    {
        buttonRenderer.color = genericButtoninfo.highlightedButtonColor;
    }

    private void MouseExitAnimation()
    {
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
    }

    private void ButtonDissabled()
    {
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
        iconRenderer.color = genericButtoninfo.normalIconColor;
        LeanTween.scale(gameObject, Vector3.one, transformTime).setEaseInCirc();
    }

    private void ButtonClickedAnimation()
    {
        // With the flag set, the button becomes usable again once the tween of about 0.18 s (0.25
        // / 1.4) ends. Otherwise it stays blocked until TurnOnButton.
        if(EnableInteractionAfterClick)
            LeanTween.scale(this.myButton, Vector3.one, transformTime / 1.4f).setEaseInElastic().setOnComplete(EnableInteraction);
        else
            LeanTween.scale(this.myButton, Vector3.one, transformTime / 1.4f).setEaseInElastic();
    }

    bool IInteractiveButton.isActive()
    {
        return isActive == true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
            InfoCoroutine = ShowInfo_coroutine();
            StartCoroutine(InfoCoroutine);
            MouseEnterAnimation();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MouseExitAnimation();
        // Stops the coroutine started on the matching enter, so a pending bubble never opens.
        StopCoroutine(InfoCoroutine);
        InfoBubble.SetActive(false);
        LeanTween.scaleX(InfoBubble, 0, 0.01f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The toggled colour set here lasts until EnableInteraction or SetButtonToNormal resets
        // it.
        buttonRenderer.color = genericButtoninfo.toggledButtonColor;
        DisableInteraction();
        ButtonClickedAnimation();
    }

    public void ActivateOrDeactivateButton()
    {
    }
}
