/*
 * Check button for an interactive exercise. Each press toggles isPressed and asks the
 * IInteractiveModuleLogic on myLogic to check with the new state. Toggling on plays the result
 * sound and shows the Correct or Wrong texture, and toggling off shows Default. Disabling shows
 * the disabled texture and turns off raycasts on the image. Enabling restores the texture that
 * matches the current state. SilentlyToggle and SilentlyUntoggle change only the look and state,
 * without calling the logic or playing sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class SmallCheckButton : MonoBehaviour, IPointerDownHandler
{
    public bool isPressed = false;
    public Texture Dissabled;
    public Texture Default;
    public Texture Correct;
    public Texture Wrong;
    public RawImage myImage;

    public bool isAllCorrect;

    public GameObject myLogic;

    public void Start()
    {
        // The button starts disabled until EnableSmallButton is called.
        DisableSmallButton();
    }

    public void SmallCheckPressed()
    {

        isPressed = !isPressed;

        // The result is stored before the texture is chosen, because SilentlyToggle reads
        // isAllCorrect.
        isAllCorrect = myLogic.GetComponent<IInteractiveModuleLogic>().Check(isPressed);


        if (isPressed) // toggled 
        {
            SoundManager_static.PlayExerciseResult(isAllCorrect);
            SilentlyToggle();
        }
        else
        {
            SilentlyUntoggle();
        }

    }

    public void DisableSmallButton() // Stops the user from checking
    {
        myImage.texture = Dissabled;
        myImage.raycastTarget = false;
    }
    public void EnableSmallButton() // Turns it back on
    {
        myImage.raycastTarget = true;
        if (isPressed)
        {
            SilentlyToggle();
        }
        else
        {
            myImage.texture = Default;
            myImage.raycastTarget = true;
        }
    }
    public void SilentlyUntoggle()
    {
        isPressed = false;
        myImage.texture = Default;
    }
    /// <summary>
    /// The default wrongAnswers of -1 keeps the last isAllCorrect. A value of 0 marks the answer
    /// correct and any other count marks it wrong, so SilentlyToggle(2) shows Wrong.
    /// </summary>
    public void SilentlyToggle(int wrongAnswers = -1)
    {
        isPressed = true;
        if (wrongAnswers != -1)
        {
            if (wrongAnswers == 0)
            {
                isAllCorrect = true;
            }
            else
            {
                isAllCorrect = false;
            }
        }
        if (isAllCorrect)
        {
            myImage.texture = Correct;

        }
        else
        {
            myImage.texture = Wrong;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        SmallCheckPressed();

    }

 

}
