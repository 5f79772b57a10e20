/*
 * Audio/visual control button whose look comes from tinting two RawImages found in Awake: the
 * holder's own image and the image on its first child. Hovering scales it to 1.1 and, after 0.6 s,
 * opens an info bubble for about 3 s; leaving cancels both. A click paints the toggled colours, or
 * the disabled colours when isStopButton is set, and switches raycasting off. The button then
 * stays unclickable until TurnOnButton, EnableInteraction, ActivateOrDeactivateButton or
 * SillentyUntoggle enables it again. Through IInteractiveButton it reports its toggle as off, and
 * Complain does nothing.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyUIAVButton : MonoBehaviour, IInteractiveButton,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler
{
    public InteractionGroupInfo genericButtoninfo;

    public Texture icon1;
    public Sprite frontButton;

    [HideInInspector]
    public RawImage iconRenderer;
    [HideInInspector]
    public RawImage buttonRenderer;

    public GameObject myButtonImageHolder;
    public bool isActive=true;
    public LeanTweenType easeType;
    public bool isStopButton;
    private const float animationTime = 0.2f;
    public bool isToggled=false;
   

 
    public GameObject InfoBubble;
    /// <summary>
    /// Holds the running hover coroutine so OnPointerExit can stop that same instance.
    /// </summary>
    private IEnumerator InfoCoroutine;
    private float timecounter;
    /// <summary>
    /// The renderers are looked up here, so myButtonImageHolder must be assigned and must have a
    /// RawImage child at index 0 before any colour method runs.
    /// </summary>
    public void Awake()
    {
        buttonRenderer = myButtonImageHolder.GetComponent<RawImage>();
        iconRenderer = myButtonImageHolder.transform.GetChild(0).GetComponent<RawImage>();
    }



  

    IEnumerator ShowInfo_coroutine()
    {
        
            // Polls every frame until 0.6 s have passed; if the coroutine is stopped during this
            // wait, the bubble never appears.
            timecounter = Time.time;
            while (Time.time < timecounter + 0.6f)
            {
                 yield return null;
           }
            InfoBubble.SetActive(true);
            // The sequence widens the bubble in 0.16 s, holds it for 3 s and shrinks it in 0.16 s.
            // It runs on its own once started, so an early exit relies on OnPointerExit hiding the
            // bubble.
            LTSeq expandSequence = LeanTween.sequence(true);
            expandSequence.append(LeanTween.scaleX(InfoBubble,1,0.16f));
            expandSequence.append(3f);
            expandSequence.append(LeanTween.scaleX(InfoBubble,0,0.16f));
            yield return null;
        
    }

    public bool isToggleOn()
    {
        return false;
    }


    private void SwitchButton()
    {
        iconRenderer.color = genericButtoninfo.normalIconColor;
        myButtonImageHolder.transform.Rotate(new Vector3(0, -180, 0));
        LeanTween.rotateY(myButtonImageHolder, 0, 0.4f).setEase(easeType).setOnComplete(EnableInteraction);
    }

    //returns button interaction to disabled state and turns gray
    public void TurnOffButton()
    {
        DisableInteraction();
        SetButtonToGray();
    }

    //returns button interaction to enabled state and turns normal
    public void TurnOnButton()
    {
        EnableInteraction();
        SetButtonToNormalState();
    }

    public void DisableInteraction()
    {
       isActive = false;
       // The NonDrawingGraphic's raycastTarget is what lets pointer events reach this object, so
       // turning it off blocks hover as well as click.
       gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    public void EnableInteraction()
    {
        isActive = true;
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = true;
    }

    public void Complain()
    {
        return;
    }

    public void SetButtonToGray()
    {
        iconRenderer.color = genericButtoninfo.disabledIconColor;
        buttonRenderer.color = genericButtoninfo.disabledButtonColor;


    }

    //sets button  to its default state with its icon showing
    private void SetButtonToNormalState()
    {
        // Also restores icon1 as the icon texture, which the silent untoggle does not do.
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
        iconRenderer.texture = icon1;
        iconRenderer.color = genericButtoninfo.normalIconColor;
    }

    //sets button  yellow with icon showing
    public void SetButtonToToggledState()
    {
        buttonRenderer.color = genericButtoninfo.toggledButtonColor;
        iconRenderer.color = Color.yellow;
        // Blocks raycasts like a click does but leaves isActive unchanged.
        gameObject.GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    public void ActivateOrDeactivateButton()
    {
        // The flag is flipped first, so an active button goes through TurnOffButton (grey,
        // blocked) and an inactive one through TurnOnButton.
        isActive = !isActive;
        if(isActive)
            TurnOnButton();
        else
            TurnOffButton();
    }


    private void MouseEnterAnimation()
    {
        LeanTween.scale(this.gameObject, Vector3.one * 1.1f, animationTime).setEaseInCirc();
    }

    private void MouseExitAnimation()
    {
        LeanTween.scale(this.gameObject, Vector3.one, animationTime).setEaseInCirc();
    }

    private void ButtonClickedAnimation()
    {
        LeanTween.scale(this.gameObject, Vector3.one, animationTime/1.4f).setEaseInElastic();
        // The identical second tween starts after the first one's 0.143 s, giving two elastic
        // snaps over about 0.29 s.
        LeanTween.scale(this.gameObject, Vector3.one, animationTime/1.4f).setEaseInElastic().setDelay(animationTime/1.4f);
    }

    bool IInteractiveButton.isActive()
    {
        return isActive == true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        InfoCoroutine= ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        MouseEnterAnimation();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopCoroutine(InfoCoroutine);
        // Only an active button is shrunk here; after a click, ButtonClickedAnimation has already
        // tweened the scale back to 1.
        if(isActive)
        MouseExitAnimation();
        InfoBubble.SetActive(false);
        // Sets the bubble's x scale to zero almost at once, so the next show grows from zero
        // width.
        LeanTween.scaleX(InfoBubble, 0, 0.01f);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The toggled button colour is set first and is replaced by the disabled colours when this
        // is a stop button.
        buttonRenderer.color = genericButtoninfo.toggledButtonColor;
        if (isStopButton)
        {
            iconRenderer.color = genericButtoninfo.disabledIconColor;
            buttonRenderer.color = genericButtoninfo.disabledButtonColor;
        }
        else
        {
            iconRenderer.color = Color.yellow;
        }
        DisableInteraction();
        ButtonClickedAnimation();
    }



    public void Setup()
    {
        return;
    }



    public void SillentyUntoggle()
    {
        // Restores interaction and normal colours without animation; the icon texture stays as it
        // is.
        EnableInteraction();
        iconRenderer.color = genericButtoninfo.normalIconColor;
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
    }
    public void SillentyToggle()
    {
        // Paints the toggled look only; interaction and raycasting are unchanged.
        iconRenderer.color = Color.yellow;
        buttonRenderer.color = genericButtoninfo.toggledButtonColor;
    }


   
    public void HighlightButton()
    {
        SillentyToggle();
        iconRenderer.color = Color.yellow;
    }




}
