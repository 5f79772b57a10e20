/*
 * Runs a multiple-choice exercise built from MultipleChoiceComponents, each with option buttons
 * and its own solo-check button. Check, ShowAll and ReInstatePlayerSelections loop over the
 * components to check, reveal or restore them. ChangeInSelectedButtons and ChangeInSoloCheck
 * recount numberOfActiveEntries and numberOfCheckedEntries to keep the shared Check button in
 * step. When a check leaves every component correct, an attached TriggerSecondPartOfExersice is
 * started. Subscribers added through RegisterAnAction run after mass check, mass uncheck, show-all
 * and hide-all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UIEffectNames;
using UIEffectTypes;
using UnityEngine;
using UnityEngine.UI;

public class MultipleChoiceLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks
{
    public GameMaster gameMaster;
    public Action ShowAllSubscription, HideAllSubscription, MassChecklSubscription, MassUncheckSubscription;
    public GameObject content_Container;
    public GameObject entries_Container;
    public GameObject imageHolder;
    public Sprite BackgroundImage;
    /// <summary>
    /// Active counts components with at least one selected option; checked counts selected
    /// solo-check buttons.
    /// </summary>
    public int numberOfActiveEntries, numberOfCheckedEntries;  
    public string introText;
    public Sprite image;

	public MultipleChoiceComponent[] MultipleChoiceComponents;
	public int gapValue;

    public HideShowAndMoveComponents hideShowAndMoveComponents;
    /// <summary>
    /// The coroutine StopSoundCoroutines stops, if one is assigned.
    /// </summary>
    public IEnumerator PlayingAudioCoroutine;

    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
    }

    /// <summary>
    /// Checking marks the solo-check button of every answered component and counts those whose
    /// SoloCheck fails, returning true when none fail; two answered components with one wrong give
    /// false. Unchecking re-enables all slots, clears the checked answers and always returns false.
    /// </summary>
    public bool Check(bool checkToggled)
    {

        int errors = 0;
        if (checkToggled)
        {
            for (int i = 0; i < MultipleChoiceComponents.Length; i++)
            {
                if (MultipleChoiceComponents[i].HasSelectedButton() == true)
                {
                    // if buttons != their correctness then increase errors
                    if (!MultipleChoiceComponents[i].SoloCheck(false)) 
                    {
                        errors++;
                    }
                    // Marked only after SoloCheck has run.
                    MultipleChoiceComponents[i].soloCheckButton.isSelected = true;
                }
            }
            // Subscribers run before the all-correct test, which may start the second part.
            MassChecklSubscription?.Invoke();
            CheckIfAllAnswersAreCorrect();
            //if errors == 0 return true else false
            return (errors == 0);
        }
        else
        {
            // Slots are re-enabled on every component, answered or not.
            for (int i = 0; i < MultipleChoiceComponents.Length; i++)
            {
                //enable any buttons it's disabled
                MultipleChoiceComponents[i].EnableAllSlots();

                //if the button slot has any active button and its checked
                if (MultipleChoiceComponents[i].HasSelectedButton() == true)
                {
                    //uncheck it
                    MultipleChoiceComponents[i].UnCheck();
                    MultipleChoiceComponents[i].soloCheckButton.isSelected = false;
                }
            }
            //softly set checkButtonToggle == false
            MassUncheckSubscription?.Invoke();
            // Recounts the checked entries so the Check button follows the uncheck.
            ChangeInSoloCheck();
            //dont care about the return value
            return false;
        }
    }

    /// <summary>
    /// Expands the hidden components panel whether or not show-all is pressed; when it is pressed,
    /// each component shows only its correct answer and is locked.
    /// </summary>
    public void ShowAll(bool showAllPressed)
    {
        if (hideShowAndMoveComponents != null && hideShowAndMoveComponents.isVisible == false)
        {
            hideShowAndMoveComponents.CompressExpand();
        }

        if (showAllPressed == true)
        {
            for (int i = 0; i < MultipleChoiceComponents.Length; i++)
            {
                MultipleChoiceComponents[i].ShowCorrectOnly();
                MultipleChoiceComponents[i].DissableAllSlots();
                MultipleChoiceComponents[i].soloCheckButton.DisableSmallButton();
                // ShowCorrectButton may be unassigned, and Unity's null test skips it then.
                if (MultipleChoiceComponents[i].ShowCorrectButton)
                {
                    MultipleChoiceComponents[i].ShowCorrectButton.SetActive(false);
                }
            }
        }
        ShowAllSubscription?.Invoke();
    }

    /// <summary>
    /// Rebuilds both counters from scratch while restoring each component's display after show-all.
    /// </summary>
    public void ReInstatePlayerSelections()
    {
        numberOfActiveEntries = 0;
        numberOfCheckedEntries = 0;
        for (int i = 0; i < MultipleChoiceComponents.Length; i++)
        {
            MultipleChoiceComponents[i].DisplayBlueAndClearClickedSlots();
            if (MultipleChoiceComponents[i].HasSelectedButton() == false)
            {
                MultipleChoiceComponents[i].EnableAllSlots();
            }
            else//if slot has a selected button
            {
                numberOfActiveEntries++;
                //if button was checked, check it softly again
                if (MultipleChoiceComponents[i].soloCheckButton.isSelected)
                {
                    // A checked component is checked again, and if its show-correct toggle was on
                    // it shows only the correct answer, with the toggle orange.
                    Debug.Log(" check was pressed");
                    numberOfCheckedEntries++;
                    MultipleChoiceComponents[i].SoloCheck(false);
                    if (MultipleChoiceComponents[i].ShowCorrectButton &&
                        MultipleChoiceComponents[i].ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().isSelected == true)
                    {
                        MultipleChoiceComponents[i].ShowCorrectOnly();
                        MultipleChoiceComponents[i].ShowCorrectButton.GetComponent<OrangeBlueToggleButton>().SetButtonColorToOrange();
                    }
                }
                else//else: if button was not checked
                {
                    //enable the selected buttons and the slot's check button
                    MultipleChoiceComponents[i].ActivateTheSelectedButtons();
                    // An unchecked answer gets its selected buttons and its solo-check button
                    // back.
                    MultipleChoiceComponents[i].soloCheckButton.EnableSmallButton();
                }
            }
        }

        // With no answered components the Check button's state is left as it was. Example: 3
        // answered and 3 checked toggles it; 3 answered and 2 checked untoggles it.
        if (numberOfActiveEntries != 0)//if there are any selections
        {
            ButtonActions.TurnOn(UIButton.Check);

            if (numberOfCheckedEntries == numberOfActiveEntries)
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
            else
            {
                ButtonActions.SilentlyUntoggle(UIButton.Check);
            }
        }
        HideAllSubscription?.Invoke();
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public void TasksToStopWhenSceneUnloads()
    {
    }

    public Modules ReturnModuleType()
    {
        return Modules.MultipleChoice;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
    }

    /// <summary>
    /// Recounts after a selection changes. The Check button turns off when nothing is answered;
    /// otherwise it turns on and is toggled or untoggled only when its MyUIToggle state differs
    /// from what the counts require.
    /// </summary>
    public void ChangeInSelectedButtons()
    {
        numberOfActiveEntries = 0;
        numberOfCheckedEntries = 0;
        for (int i = 0; i < MultipleChoiceComponents.Length; i++)
        {
            if (MultipleChoiceComponents[i].HasSelectedButton())
            {
                numberOfActiveEntries++;
                if (MultipleChoiceComponents[i].soloCheckButton.isSelected)
                {
                    numberOfCheckedEntries++;
                }
            }
        }
        if (numberOfActiveEntries == 0)
        {
            ButtonActions.TurnOff(UIButton.Check);
        }
        else
        {
            ButtonActions.TurnOn(UIButton.Check);
                

            if (numberOfActiveEntries == numberOfCheckedEntries)
            {
                if (!ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<MyUIToggle>().isToggled)
                {
                    ButtonActions.SilentlyToggle(UIButton.Check);
                }
            }
            else
            {
                if (ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<MyUIToggle>().isToggled)
                {
                    ButtonActions.SilentlyUntoggle(UIButton.Check);
                }
            }
        }
    }

    /// <summary>
    /// Recounts only the checked entries and reuses numberOfActiveEntries from the last full
    /// recount. Equal counts run the all-correct test and toggle, one short untoggles, and larger
    /// gaps leave the button alone. Example: 3 active with 2 checked untoggles; 1 checked changes
    /// nothing.
    /// </summary>
    public void ChangeInSoloCheck()
    {
        numberOfCheckedEntries = 0;
        for (int i = 0; i < MultipleChoiceComponents.Length; i++)
        {
            if (MultipleChoiceComponents[i].soloCheckButton.isSelected)
            {
                numberOfCheckedEntries++;
            }
        }

        if (numberOfCheckedEntries == numberOfActiveEntries)
        {
            CheckIfAllAnswersAreCorrect();

            ButtonActions.SilentlyToggle(UIButton.Check);
            
        }
        else if (numberOfCheckedEntries + 1 == numberOfActiveEntries)
        {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }
    }

    /// <summary>
    /// Returns at the first component whose options are not all correct, otherwise starts the
    /// second part; with no components it starts it at once.
    /// </summary>
    void CheckIfAllAnswersAreCorrect()
    {
        for (int i = 0; i < MultipleChoiceComponents.Length; i++)
        {
            if (MultipleChoiceComponents[i].AreMyOptionsAllCorrect() == false)
            {
                return;
            }
        }
        TriggerSecondPart();
    }

    void TriggerSecondPart()
    {
        TriggerSecondPartOfExersice part = GetComponent<TriggerSecondPartOfExersice>();
        // Unity's bool conversion skips the call when no such component is attached.
        if (part)
        {
            part.Begin(gameMaster);
        }
    }

    public void StopSoundCoroutines()
    {
        // Stops the stored coroutine only when one is assigned; the field is left as it is.
        if (PlayingAudioCoroutine != null)
        {
            StopCoroutine(PlayingAudioCoroutine);
        }
    }
    #region Events & Actions
    /// <summary>
    /// Index 0 is check, 1 uncheck, 2 show-all and 3 hide-all; any other index is ignored.
    /// </summary>
    public void RegisterAnAction(int index, Action action)
    {
        switch (index)
        {
            case 0:
                this.MassChecklSubscription += action;
                break;
            case 1:
                this.MassUncheckSubscription += action;
                break;
            case 2:
                this.ShowAllSubscription += action;
                break;
            case 3:
                this.HideAllSubscription += action;
                break;
            default:
                break;
        }
    }

    public void TaskCompleted()
    {
    }

    public void GetResultFromSecondaryCheck(bool secondaryCheck)
    {
    }

    /// <summary>
    /// Hides every solo-check button and disables every option button in each component.
    /// </summary>
    public void HideThisTask()
    {
        for (int i = 0; i < MultipleChoiceComponents.Length; i++)
        {
            MultipleChoiceComponents[i].soloCheckButton.gameObject.SetActive(false);

            for (int j = 0; j < MultipleChoiceComponents[i].buttons.Count; j++)
            {
                MultipleChoiceComponents[i].buttons[j].DissableButton();
            }
        }
    }

    #endregion
}
