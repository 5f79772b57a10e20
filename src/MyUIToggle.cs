using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A toggle button that flips between two states with a Y-axis half-turn, shows a hover hint
/// bubble, and greys itself out when turned off.
/// </summary>
public class MyUIToggle : MonoBehaviour, IInteractiveButton, IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler
{
    public InteractionGroupInfo genericButtoninfo;
    public Texture icon1;
    [SerializeField] private Texture icon2;
    [SerializeField] public Sprite frontButton;
    [SerializeField] private Sprite backButton;
    [HideInInspector] public RawImage iconRenderer, buttonRenderer;
    public GameObject myButtonImageHolder;
    public LeanTweenType easeType;
    const float animationTime = 0.2f;
    public float buttonDelayTime = 0;
    [SerializeField]
    public bool isToggled, SwitchIcon;
    private bool isComplaining;
    public bool makeButtonSound = true;
    public GameObject InfoBubble;
    private IEnumerator InfoCoroutine;
    private float timecounter;

    /// <summary>
    /// When ticked, SilentlyUntoggle leaves the state and visuals untouched.
    /// </summary>
    [SerializeField] [Tooltip("Only ticked for timer")] private bool dontSilentlyUntoggle;
    public bool isActive = true;


    public void Awake()
    {
        // The image holder must have a RawImage, and its first child must carry the icon RawImage;
        // Awake fails otherwise.
        buttonRenderer = myButtonImageHolder.GetComponent<RawImage>();
        iconRenderer = myButtonImageHolder.transform.GetChild(0).GetComponent<RawImage>();

    }

    /// <summary>
    /// The hint bubble only appears after the pointer has rested for 0.6 seconds; OnPointerExit
    /// stops this coroutine before that if the pointer leaves.
    /// </summary>
    private IEnumerator ShowInfo_coroutine()
    {
        
        timecounter = Time.time;
        while (Time.time < timecounter + 0.6f)
        {
            yield return null;
        }
        InfoBubble.SetActive(true);
        // The bubble grows to full width in 0.16 s, stays for 3 s, then shrinks back to zero width
        // in 0.16 s.
        LTSeq infoSequence = LeanTween.sequence();
        infoSequence.append(LeanTween.scaleX(InfoBubble, 1f, 0.16f));
        infoSequence.append(3f);
        infoSequence.append(LeanTween.scaleX(InfoBubble, 0f, 0.16f));
        yield return null;
    }

    #region Public_Methods


    public bool isToggleOn()
    {
        return isToggled;
    }

    //in the coursebook dude
    private void SwitchButton()
    {
        //if toggled is on
        if (isToggled)
        {
            //and you have two icons (so in the coursebook)
            if (SwitchIcon)
            {
                //change the icon to be nice and little X
                iconRenderer.texture = icon2;
                
                //and Change the Info Text
                InfoBubbleActions.RenameBookTypeInfo("Coursebook");
            }
            //and then change the colour of the icon to be coursebook icon
            iconRenderer.color = genericButtoninfo.toggledIconColor;
        }
        else
        {
            if (SwitchIcon)
            {
                //adjust icon to be the X
                iconRenderer.texture = icon1;

                //adjust text info to reflect the change
                InfoBubbleActions.RenameBookTypeInfo("Workbook");



                //bring back book to be blue
                buttonRenderer.color = genericButtoninfo.normalButtonColor;
            }

            //adjust the icons to be the standars
            iconRenderer.color = genericButtoninfo.normalIconColor;
        }
        //flip the button around
        myButtonImageHolder.transform.Rotate(new Vector3(0, -180, 0));
        if (SwitchIcon)
        {
            LeanTween.rotateY(myButtonImageHolder, 0, 0.4f).setEase(easeType).setOnComplete(() => { SetBackToBlue(); EnableInteraction(); });
        }
        else
        {
            LeanTween.rotateY(myButtonImageHolder, 0, 0.4f).setEase(easeType).setOnComplete(EnableInteraction);
        }


        
    }

    public void TurnOffButton()
    {
        // Raycasts are disabled as well as the flag, so pointer events stop reaching this button
        // while it is off.
        DisableInteraction();
        SetButtonToGray();

    }

    public void TurnOnButton()
    {
        EnableInteraction();
        // The visuals are restored from isToggled, so the state survives a turn-off and turn-on
        // cycle.
        if (isToggled)
            SetButtonToToggledState();
        else
            SetButtonToNormalState();
    }

    private void DisableInteraction()
    {
        isActive = false;
        // This requires a NonDrawingGraphic on the same object, which acts as the invisible hit
        // area.
        GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    public void EnableInteraction()
    {
        isActive = true;
        GetComponent<NonDrawingGraphic>().raycastTarget = true;
    }



    public void Complain()
    {
        if (!isComplaining)
        {
            isComplaining = true;
           
            // This shakes the button 10 units right and back, ping-ponging three times;
            // isComplaining blocks new shakes until it finishes.
            LeanTween.moveLocal(myButtonImageHolder, Vector3.right * 10, 0.1f).setLoopPingPong(3).setOnComplete(ComplainingComplete);
           
        }
    }

    private void ComplainingComplete() { isComplaining = false; }


    #endregion
    #region Private_Methods
    private void SetButtonToGray()
    {
        iconRenderer.color = genericButtoninfo.disabledIconColor;
        buttonRenderer.color = genericButtoninfo.disabledButtonColor;
    }

    public void SetBackToBlue()
    {
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
    }

    //different function bc is use from the loadbuttonstate in loadandsavebook
    public void SetButtonToNormalState()
    {
        buttonRenderer.color = genericButtoninfo.normalButtonColor;
        iconRenderer.texture = icon1;
        iconRenderer.color = genericButtoninfo.normalIconColor;
    }

    /// <summary>
    /// With SwitchIcon the icon texture changes and the button keeps its normal colour; without it
    /// the button colour marks the toggled state.
    /// </summary>
    public void SetButtonToToggledState()
    {
        if (SwitchIcon)
        {
            iconRenderer.texture = icon2;
            buttonRenderer.color = genericButtoninfo.normalButtonColor;
        }
        else
        {
            iconRenderer.texture = icon1;
            buttonRenderer.color = genericButtoninfo.toggledButtonColor;
        }
        
        iconRenderer.color = genericButtoninfo.toggledIconColor;
    }


    public void ActivateOrDeactivateButton()
    {
        // The flag is flipped first, so TurnOnButton or TurnOffButton then sets it again to the
        // same value.
        isActive = !isActive;

        if (isActive)
            TurnOnButton();
        else
            TurnOffButton();
    }


    #endregion

    #region Mouse_Animations

    private void MouseEnterAnimation()
    {
        LeanTween.scale(gameObject, Vector3.one * 1.1f, animationTime).setEaseInCirc();
    }

    private void MouseExitAnimation()
    {

        LeanTween.scale(gameObject, Vector3.one, animationTime).setEaseInCirc();
    }

    private void ButtonClickedAnimation()
    {
        //at the beggining it is false, we want to make it true
        if (isToggled)
        {
            //if we have a coursebook situation
            if (SwitchIcon)
            {
                //just a better way for this 
                iconRenderer.GetComponent<RawImage>().texture = icon2;
                //also change button texts
                InfoBubbleActions.RenameBookTypeInfo("Coursebook");
            }
            else
            {
                //in the other case just change button color
                buttonRenderer.color = genericButtoninfo.toggledButtonColor;
            }

            iconRenderer.color = genericButtoninfo.toggledIconColor;

        }
        //and at the beggining this is not true, so we don't want to mess with it
        else
        {
            if (SwitchIcon)
            {
                iconRenderer.GetComponent<RawImage>().texture = icon1;
                InfoBubbleActions.RenameBookTypeInfo("Workbook");
            }
            else
            {
                buttonRenderer.color = genericButtoninfo.normalButtonColor;
            }
            


            //and the icon colour will be the next one
            iconRenderer.color = genericButtoninfo.normalIconColor;
        }

        // This is the first half of the flip: the button turns to 90 degrees edge-on, then
        // TheOtherHalf finishes the turn.
        LeanTween.rotateY(myButtonImageHolder, 90, animationTime).setOnComplete(TheOtherHalf);
    }


    //not same as the swicht as the iconcolors and rotation of te button are different
    //both need a rotation, but here they are not the same
    public void TheOtherHalf()
    {
        if (isToggled)
        {
            if (SwitchIcon)
            {
                //makes sense
                iconRenderer.GetComponent<RawImage>().texture = icon2;
            }
        }
        else
        {
            if (SwitchIcon && SwitchIcon)
                iconRenderer.GetComponent<RawImage>().texture = icon1;

        }
        // Rotating by -180 puts the face on the far side, so the tween back to 0 shows the new
        // face.
        myButtonImageHolder.transform.Rotate(new Vector3(0, -180, 0));

        LeanTween.rotateY(myButtonImageHolder, 0, animationTime).setEase(easeType);

        // Interaction comes back only after the return turn plus buttonDelayTime, since
        // ButtonPressed disabled it.
        LeanTween.delayedCall(buttonDelayTime + animationTime, EnableInteraction);
       

    }

    #endregion
    #region Mouse_Interactions
    bool IInteractiveButton.isActive()
    {
        return isActive;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // A fresh coroutine is stored on each enter so that OnPointerExit stops the same instance.
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        buttonRenderer.color = genericButtoninfo.highlightedButtonColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // This assumes OnPointerEnter ran first; InfoCoroutine is null before any enter.
        StopCoroutine(InfoCoroutine);
        InfoBubble.SetActive(false);
        // The scale is reset to zero so the next show grows the bubble from nothing.
        LeanTween.scaleX(InfoBubble, 0, 0.01f);
        buttonRenderer.color = (isToggled && !SwitchIcon) ? genericButtoninfo.toggledButtonColor : genericButtoninfo.normalButtonColor;
    }

    /// <summary>
    /// This sets the off state and its visuals without any animation or hint text change.
    /// </summary>
    public void SilentlyUntoggle()
    {
       if(!dontSilentlyUntoggle)
        {
            isToggled = false;
            if (SwitchIcon)
            {
                iconRenderer.GetComponent<RawImage>().texture = icon1;
            }
            iconRenderer.color = genericButtoninfo.normalIconColor;
            buttonRenderer.color = genericButtoninfo.normalButtonColor;

            
        }





    }
    /// <summary>
    /// This sets the on state and its visuals with no animation and no interaction change.
    /// </summary>
    public void SilentlyToggle()
    {
        isToggled = true;
        if (SwitchIcon)
        {
            iconRenderer.GetComponent<RawImage>().texture = icon2;
        }
        else
        {
            buttonRenderer.color = genericButtoninfo.toggledButtonColor;
        }
        //NO SWITCHICON IS FOR STUPID COURSEBOOK MODE, DO NOT CONFUSE WITH THIS TUTORIAL CHANGING
        iconRenderer.color = genericButtoninfo.toggledIconColor;
    }




    public void OnPointerClick(PointerEventData eventData)
    {
        this.ButtonPressed();
    }

    public void ButtonPressed()
    {

        // The state flips before the animation, which reads isToggled to choose the new visuals.
        isToggled = !isToggled;
        

        DisableInteraction();
        ButtonClickedAnimation();
    }

    #endregion
}
