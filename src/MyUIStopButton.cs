/*
 * Provides a stop control that keeps no play state. Each click calls StopButtonPressed on the
 * AVController and plays a press pulse, and isToggleOn always reports false. Hover handling has
 * the same structure as the play/pause button: a 0.6 second delayed info bubble and a scale-up
 * animation. isActive is switched by TurnOnButton/TurnOffButton or ActivateOrDeactivateButton,
 * which change raycast targets and apply colours from genericButtoninfo.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class MyUIStopButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [SerializeField] private AVController AVcontroller;
    /// <summary>
    /// Has no initializer, so it starts false unless set in the inspector;
    /// ActivateOrDeactivateButton flips whatever value it holds.
    /// </summary>
    public bool isActive;
    public GameObject InfoBubble;

    public RawImage buttonImage;
    public RawImage stopIcon;

    private IEnumerator InfoCoroutine;
    private float timecounter;

    /// <summary>
    /// Polls Time.time for 0.6 s, then opens the bubble in a sequence that widens it over 0.16 s,
    /// holds it for 3 s and closes it over 0.16 s.
    /// </summary>
    IEnumerator ShowInfo_coroutine()
    {
        timecounter = Time.time;
        while (Time.time < timecounter + 0.6f)
        {
            yield return null;
        }

        InfoBubble.SetActive(true);
        var mySequence = LeanTween.sequence(true);
        mySequence.append(LeanTween.scaleX(InfoBubble, 1.0f, 0.16f));
        mySequence.append(3.0f);
        mySequence.append(LeanTween.scaleX(InfoBubble, 0, 0.16f));

        yield return null;
    }


    public void ActivateOrDeactivateButton()
    {
        isActive = !isActive;
        if (isActive)
        {
            TurnOnButton();
        }
        else
        {
            TurnOffButton();
        }
    }

    public void Complain()
    {
    }

    public bool isToggleOn()
    {
        return false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        MouseEnterAnimation();
    }

    /// <summary>
    /// Stopping the coroutine only prevents a bubble that has not opened yet. A bubble that is
    /// already open is hidden here and its X scale snapped to zero.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        StopCoroutine(InfoCoroutine);
        if (isActive)
            MouseExitAnimation();

        InfoBubble.SetActive(false);
        LeanTween.scaleX(InfoBubble, 0.0f, 0.01f);
    }


    /// <summary>
    /// No state is kept: every click sends stop to the AVController and pulses the background
    /// image.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        AVcontroller.StopButtonPressed();

        LeanTween.scale(buttonImage.gameObject, Vector3.one * 0.8f, 0.3f).setEasePunch();
    }

    public void TurnOffButton()
    {
        DisableInteraction();
    }

    public void TurnOnButton()
    {
        EnableInteraction();
    }

    /// <summary>
    /// Cancels running tweens and resets the scale to one, so a disabled button is not left
    /// enlarged by a hover.
    /// </summary>
    public void DisableInteraction()
    {
        isActive = false;
        buttonImage.raycastTarget = false;
        buttonImage.color = genericButtoninfo.disabledButtonColor;
        stopIcon.color = genericButtoninfo.disabledIconColor;
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.one;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    public void EnableInteraction()
    {
        isActive = true;
        buttonImage.raycastTarget = true;
        buttonImage.color = genericButtoninfo.normalButtonColor;
        stopIcon.color = genericButtoninfo.normalIconColor;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = false;
        Debug.Log("Enable");
    }


    bool IInteractiveButton.isActive()
    {
        return isActive;
    }

    const float animationTime = 0.2f;

    private void MouseEnterAnimation()
    {
        LeanTween.scale(gameObject, Vector3.one * 1.1f, animationTime).setEaseInCirc();
    }

    private void MouseExitAnimation()
    {
        LeanTween.scale(gameObject, Vector3.one, animationTime).setEaseInCirc();
    }

    public InteractionGroupInfo genericButtoninfo;
}
