/*
 * Implements a button that shows or hides the whiteboard panel. A pointer press calls
 * ToggleWhiteboardPanel on the toolbar controller, then rotates myButton to 180 or 0 degrees about
 * Z according to SceneDetails.isWhiteboardPanelVisible, and ends with a bounce back to normal
 * scale. Hovering enlarges myButton and shows the info bubble after a 0.7 second delay. Awake
 * caches myButton's Image, which TurnOnButton and TurnOffButton use to switch raycasting.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyUIToggleWhiteBoardButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler,
    IPointerDownHandler
{
    /// <summary>
    /// Private serialized flag, exposed only through the explicit IInteractiveButton.isActive
    /// implementation.
    /// </summary>
    [SerializeField] private bool isActive = true;

    public int ID;
    [HideInInspector]
    public Image buttonImage;

    public WhiteBoardToolBarController whiteBoardToolBarController;
    
    public bool EnableInteractionAfterClick;

    public GameObject myButton;


    public void Awake()
    {
        // Has to run before any enable or disable call, since those dereference buttonImage.
        buttonImage = myButton.GetComponent<Image>();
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

    void DisableInteraction()
    {
        isActive = false;
        buttonImage.raycastTarget = false;
    }

    void EnableInteraction()
    {
        isActive = true;
        buttonImage.raycastTarget = true;
    }

    void SetButtonToGray()
    {
    }

    void SetButtonToNormal()
    {
        buttonImage.color = Color.white;
    }


    const float transformTime = 0.25f;

    void MouseEnterAnimation()
    {
        LeanTween.scale(myButton, Vector3.one * 1.1f, transformTime).setEaseInCirc();
    }

    void MouseExitAnimation()
    {
        LeanTween.scale(myButton, Vector3.one, transformTime).setEaseInCirc();
    }

    void ButtonDissabled()
    {
        LeanTween.scale(myButton, Vector3.one, transformTime).setEaseInCirc();
    }

    /// <summary>
    /// Bounces the scale back to one over 0.6 s, undoing the hover growth after a press.
    /// </summary>
    void ButtonClickedAnimation()
    {
        LeanTween.scale(myButton, Vector3.one, 0.6f).setEaseOutBounce();
    }

    bool IInteractiveButton.isActive()
    {
        return isActive;
    }


    [SerializeField]
    private LeanTweenType easeType;

    public GameObject InfoBubble;


    private IEnumerator InfoCoroutine;
    private float timecounter;

    /// <summary>
    /// Same delayed bubble as the other buttons, but with a 0.7 s wait before it opens.
    /// </summary>
    IEnumerator ShowInfo_coroutine()
    {
        timecounter = Time.time;
        while (Time.time < timecounter + 0.7f)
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

    

    public void OnPointerEnter(PointerEventData eventData)
    {
   
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        MouseEnterAnimation();
    }


    /// <summary>
    /// Leaving shrinks the button and closes the bubble only while the button is active.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (isActive)
        {  
            MouseExitAnimation();
            StopCoroutine(InfoCoroutine);
            InfoBubble.SetActive(false);
            LeanTween.scaleX(InfoBubble, 0.0f, 0.01f);
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        

        whiteBoardToolBarController.ToggleWhiteboardPanel();
        // Read after ToggleWhiteboardPanel, so the rotation follows the panel's new visibility.
        if (SceneDetails.isWhiteboardPanelVisible)
        {
            LeanTween.rotateZ(myButton, 180, 0.5f);
        }
        else
        {
          
            LeanTween.rotateZ(myButton, 0, 0.5f);
        }
            

        ButtonClickedAnimation();
    }


    /// <summary>
    /// Sets the rotation immediately, with no tween.
    /// </summary>
    public void RotateButtonToZero()
    {
        myButton.transform.GetComponent<RectTransform>().eulerAngles = Vector3.zero;
    }

    public void RotateButtonTo180()
    {
        // Sets Euler angles to 180 about the X axis immediately, with no tween.
        myButton.transform.GetComponent<RectTransform>().eulerAngles = (Vector3.right) * 180;
    }


    public void ActivateOrDeactivateButton()
    {
    }

    public void Complain()
    {
    }
}
