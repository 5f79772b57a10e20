/*
 * Drives a two-state play/pause control that forwards clicks to the AVController and mirrors the
 * state in its icon, background colour and hover label. isToggled is the playing state: a click
 * flips it, calls PlayButtonPressed or PauseButtonPressed, and swaps the icon to pause or play,
 * with the label naming the next action. Hovering starts a coroutine that waits 0.6 seconds before
 * unfolding the info bubble, and it also scales the button up; leaving stops that coroutine and
 * hides the bubble. isActive is set by TurnOnButton/TurnOffButton and by
 * EnableInteraction/DisableInteraction, which also switch raycast targets. All colours come from
 * the shared genericButtoninfo.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class MyUIPlayPauseButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [SerializeField] private AVController AVcontroller;
    public bool isActive = true;
    public bool isToggled = false;
    public GameObject InfoBubble;


    public Texture play;
    public Texture pause;

    public RawImage buttonImage;
    public RawImage IconImage;


    private IEnumerator InfoCoroutine;
    private float timecounter;

    /// <summary>
    /// Polls Time.time each frame until 0.6 s have passed since the pointer entered. It then
    /// activates the bubble and runs a LeanTween sequence: widen to full X scale in 0.16 s, hold 3
    /// s, then shrink back to zero in 0.16 s. Those tweens run under LeanTween, not under this
    /// coroutine, so OnPointerExit hides the bubble and snaps its X scale to zero separately.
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


    /// <summary>
    /// isActive is flipped first, so the branch acts on the new value: true re-enables through
    /// TurnOnButton, while false goes through TurnOffButton, which also resets the button to the
    /// play state.
    /// </summary>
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
        return isToggled;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        MouseEnterAnimation();
    }

    /// <summary>
    /// The exit animation runs only while active, because DisableInteraction already cancels tweens
    /// and resets the scale to one.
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
    /// When isToggled is true the media is playing, so the icon shows pause and the label names the
    /// action that a further click will take.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        isToggled = !isToggled;
        ButtonClickedAnimation();
        if (isToggled)
        {
            AVcontroller.PlayButtonPressed();
            buttonImage.color = genericButtoninfo.toggledButtonColor;
            IconImage.texture = pause;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Pause";
        }
        else
        {
            AVcontroller.PauseButtonPressed();
            IconImage.texture = play;
            buttonImage.color = genericButtoninfo.normalButtonColor;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Play";
        }

        // A punch-eased scale on the background image gives a brief press pulse.
        LeanTween.scale(buttonImage.gameObject, Vector3.one * 0.8f, 0.3f).setEasePunch();
    }

    /// <summary>
    /// Resets the visuals and isToggled to the play state without calling the AVController. The
    /// background colour is the normal colour set by EnableInteraction.
    /// </summary>
    public void SetByCodeToPlayState()
    {
        EnableInteraction();
        IconImage.texture = play;
        isToggled = false;
        InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Play";
    }

    public void ButtonClickedAnimation()
    {
    }

    /// <summary>
    /// Leaves isToggled false with the play icon, so a later TurnOnButton starts from the play
    /// state. The disabled colours are written inside DisableInteraction and then again here.
    /// </summary>
    public void TurnOffButton()
    {
        DisableInteraction();
        IconImage.texture = play;
        isToggled = false;
        InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Play";
        buttonImage.color = genericButtoninfo.disabledButtonColor;
        IconImage.color = genericButtoninfo.disabledIconColor;
    }

    /// <summary>
    /// SetButtonToPlay calls EnableInteraction a second time and updates the icon and label, but it
    /// leaves isToggled unchanged.
    /// </summary>
    public void TurnOnButton()
    {
        EnableInteraction();
        SetButtonToPlay();
    }


    /// <summary>
    /// Cancels every tween on this object and snaps its scale to one, so a half-finished hover
    /// growth does not persist. Both the background image and the NonDrawingGraphic stop catching
    /// raycasts.
    /// </summary>
    public void DisableInteraction()
    {
        isActive = false;
        buttonImage.raycastTarget = false;
        buttonImage.color = genericButtoninfo.disabledButtonColor;
        IconImage.color = genericButtoninfo.disabledIconColor;
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.one;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    public void EnableInteraction()
    {
        isActive = true;
        buttonImage.raycastTarget = true;
        buttonImage.color = genericButtoninfo.normalButtonColor;
        IconImage.color = genericButtoninfo.normalIconColor;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = true;
    }


    public void SetButtonToPlay()
    {
        EnableInteraction();
        IconImage.texture = play;
        InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Play";

    }

    /// <summary>
    /// Applies the playing visuals and sets isToggled without calling the AVController.
    /// </summary>
    public void SetButtonToToggledState()
    {
        buttonImage.color = genericButtoninfo.toggledButtonColor;
        IconImage.texture = pause;
        isToggled = true;
        InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Pause";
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

    public void OnEnable()
    {
    }
}
