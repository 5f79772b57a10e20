/*
 * Runs a check and show-answer cycle over a set of decode components. The check button either
 * grades every component or reverts them. A show-correct button, made visible only after a wrong
 * check, switches between the correct answers and the graded view. A fully correct check reveals
 * extra objects two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BookStep_Decode_Manager : MonoBehaviour
{   //this is just a script to mount all Decode manager.

    public BookStep_Decode_Component[] components;
    [SerializeField] public SoloCheckButton checkButton;
    [SerializeField] public OrangeBlueToggleButton showCorrectButton;

    [SerializeField] public GameObject[] ButtonsToReveil;

    /// <summary>
    /// Runs as a coroutine, so the check button is only enabled a frame after this object starts.
    /// </summary>
    public IEnumerator Start()
    {
        yield return null;

        checkButton.EnableSmallButton();
    }


    public void CheckButtonPressed()
    {
        checkButton.isSelected = !checkButton.isSelected;

        if (checkButton.isSelected)
        {
            CheckAllComponents(true);
        }
        else
        {
            // Unchecking undoes every component's grading and hides the show-correct button again,
            // after resetting it to its unselected blue state.
            RevertCheck();
            checkButton.ChangeToCheckBlue();
            showCorrectButton.isSelected = false;
            showCorrectButton.SetButtonColorToBlue();
            showCorrectButton.gameObject.SetActive(false);


        }

    }

    void CheckAllComponents(bool playSound)
    {
        //Check all components and stores answer in each 
        bool thereAreMissingAnswers = false;
        // There is no early exit, so every component is evaluated even after a wrong one. An empty
        // array counts as all correct.
        for (int i = 0; i < components.Length; i++)
        {
            if (!components[i].IsItCorrect())
            {
                thereAreMissingAnswers = true;
            }
        }

        if (playSound)
        {
            SoundManager_static.PlayExerciseResult(!thereAreMissingAnswers);
        }

        if (!thereAreMissingAnswers)
        {
            // The method is called by name, so renaming ReveilButtons silently stops the delayed
            // reveal.
            Invoke("ReveilButtons", 2);
            checkButton.ChangeToCorrect();
        }
        else
        {
            showCorrectButton.gameObject.SetActive(true);
            checkButton.ChangeToWrong();
        }
    }

    void ReveilButtons()
    {
        for (int i = 0; i < ButtonsToReveil.Length; i++)
        {
            ButtonsToReveil[i].SetActive(true);
        }
    }

    void RevertCheck()
    {
        for (int i = 0; i < components.Length; i++)
        {
            components[i].RevertCheck();
        }
    }


    public void ShowCorrectPressed()
    {
        if (showCorrectButton.isSelected)
        {
            for (int i = 0; i < components.Length; i++)
            {
                components[i].ShowCorrect();
            }
        }
        else
        {
            // Unselecting show-correct re-grades without sound, which puts the check result back
            // on display.
            CheckAllComponents(false);
        }
    }

}
