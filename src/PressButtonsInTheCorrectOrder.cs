/*
 * Runs an exercise where buttons must be pressed in ID order. A press whose ID equals counter
 * locks the button, shows its correct texture, reveals the matching object and advances counter. A
 * wrong press shows a wrong texture for one second through a coroutine. When counter reaches
 * counterMaxValue, untouched buttons are disabled and the tick box gets CorrectTick.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressButtonsInTheCorrectOrder : MonoBehaviour
{
    public PressInTheCorrectOrderButton[] OrderButtons;
    public GameObject[] RevealGameObjects;
    [SerializeField]
    int counter;
    public int CounterEndsAt = -1;
    public Texture DefaultTexture;
    public Texture CorrectTexture;
    public Texture WrongTexture;
    public Texture DisabledTexture;
    PressInTheCorrectOrderButton wrongButton;
    int counterMaxValue;
    System.Collections.IEnumerator wrongButtonCoroutine;

    public RawImage CorrectTickBox;
    public Texture CorrectTick;
    
    void Start()
    {
        // CounterEndsAt of -1 means every button counts except those with ID -1. Example: five
        // buttons, one with ID -1, give a target of 4; an explicit value is used as given.
        if (CounterEndsAt == -1)
        {
            counterMaxValue = OrderButtons.Length;
        }
        else
        {
            counterMaxValue = CounterEndsAt;
        }

        foreach (PressInTheCorrectOrderButton I in OrderButtons)
        {
            // Gives each button its manager back-reference, which its pointer handler needs.
            I.manager = this;
            if(I.ID == -1 && CounterEndsAt == -1)
            {
                counterMaxValue--;
            }
            
        }
    }

    public void OrderButtonPressed(PressInTheCorrectOrderButton _button)
    {
        SoundManager_static.PlayExerciseResult(_button.ID == counter);

        if (_button.ID == counter)
        {
            _button.DisableButton();
            if (_button.UseManagerTextures)
            {
                _button.ChangeButtonTexture(CorrectTexture);
            }
            else
            {
                _button.ChangeButtonTexture(1);

            }

            // RevealGameObjects needs an entry for each counter value reached; a null entry
            // reveals nothing.
            if(RevealGameObjects[counter] != null)
            {
                RevealGameObjects[counter].SetActive(true);
            }

            counter++;
        }
        else
        {
            // A new wrong press while feedback runs stops it and restores the previous wrong
            // button at once, so only one wrong button is tracked.
            if(wrongButtonCoroutine != null)
            {
                StopCoroutine(wrongButtonCoroutine);
                if (wrongButton.UseManagerTextures)
                {
                    wrongButton.EnableButton();
                    wrongButton.ChangeButtonTexture(DefaultTexture);
                }
                else
                {
                    wrongButton.EnableButton();
                    wrongButton.ChangeButtonTexture(0);
                }

            }
            wrongButton = _button;
            wrongButtonCoroutine = WrongButtonFeedback_coroutine();
            StartCoroutine(wrongButtonCoroutine);
        }

        // Only a correct press can change counter, so this ends the exercise right after the last
        // correct press.
        if (counter == counterMaxValue)
        {
            foreach (PressInTheCorrectOrderButton I in OrderButtons)
            {
                if (I.UseManagerTextures)
                {
                    // Manager-textured buttons still showing the default texture get the disabled
                    // texture; custom-textured buttons only stop taking raycasts.
                    if (I.GetComponent<RawImage>().texture == DefaultTexture)
                    {
                        I.GetComponent<RawImage>().texture = DisabledTexture;
                        I.GetComponent<RawImage>().raycastTarget = false;
                    }
                }
                else
                {
                    I.GetComponent<RawImage>().raycastTarget = false;
                }
                
            }

            if(CorrectTickBox != null)
            {
                CorrectTickBox.texture = CorrectTick;
            }
        }
    }

    System.Collections.IEnumerator WrongButtonFeedback_coroutine()
    {
        wrongButton.DisableButton();
        if (wrongButton.UseManagerTextures)
        {
            wrongButton.ChangeButtonTexture(WrongTexture);
            yield return new WaitForSeconds(1);
            wrongButton.EnableButton();
            wrongButton.ChangeButtonTexture(DefaultTexture);
        }
        else
        {
            wrongButton.ChangeButtonTexture(-1);
            yield return new WaitForSeconds(1);
            wrongButton.EnableButton();
            wrongButton.ChangeButtonTexture(0);
        }
        // Clearing both fields stops a later wrong press from restoring this button again.
        wrongButton = null;
        wrongButtonCoroutine = null;
    }
}
