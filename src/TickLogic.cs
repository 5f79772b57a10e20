/*
 * Grades tick exercises built from TickComponent entries and keeps the shared Check button,
 * reached through the static ButtonActions, in step with them. The button is off when no component
 * has an active slot and on otherwise, and it is toggled once every active component has been
 * checked. Check(true) runs each active component's own check and, if none is wrong, tests whether
 * all components are correct and starts any second part. ShowAll reveals the correct options and
 * blocks input, and ReInstatePlayerSelections puts back the player's own choices. Other modules
 * subscribe through RegisterAnAction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TickLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks {
    public List<TickComponent> TickMultipleSentencesComponents = new List<TickComponent>();
    public bool thereCanOnlyBeOne = false;

    [HideInInspector]
    public GameMaster gameMaster;
    public bool noClicks = true;
    public System.Action ShowAllSubscription;
    public System.Action HideAllSubscription;
    public System.Action MassChecklSubscription;
    public System.Action MassUncheckSubscription;


    public void PassGameMaster(GameMaster theGameMaster) {
        gameMaster = theGameMaster;
    }

    /// <summary>
    /// Turns the Check button on only if its toggle reports inactive, then clears its toggled
    /// state, leaving it usable but unset.
    /// </summary>
    public void SetActiveAndUntoggleTheCheckButton() {
        // must activate it if not. Sometimes it never activates
        if (!ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<MyUIToggle>().isActive) {
            ButtonActions.TurnOn(UIButton.Check);
        }

        ButtonActions.SilentlyUntoggle(UIButton.Check);
    }

    /// <summary>
    /// Counts components with at least one active slot and, among those, the ones whose solo check
    /// button is selected. Two active components with both selected turn the button on and toggled;
    /// one of two selected turns it on but untoggled; none active turns it off.
    /// </summary>
    public void ShouldWeDisabletheCheckButton() {
        int numberOfActiveElements = 0;
        int numberOfSelectedCheckButtons = 0;
        for (int i = 0; i < TickMultipleSentencesComponents.Count; i++) {
            if (TickMultipleSentencesComponents[i].atleastOnSlotIsActive) {
                numberOfActiveElements++;
                if (TickMultipleSentencesComponents[i].soloCheckButton.isSelected) {
                    numberOfSelectedCheckButtons++;
                }
            }
        }

        if (numberOfActiveElements == 0) {
            ButtonActions.TurnOff(UIButton.Check);
        } else {
            ButtonActions.TurnOn(UIButton.Check);
            if (numberOfActiveElements == numberOfSelectedCheckButtons) {
                ButtonActions.SilentlyToggle(UIButton.Check);
            } else {
                ButtonActions.SilentlyUntoggle(UIButton.Check);
            }
        }
    }

    /// <summary>
    /// Counts isCheckSetActive and isChecked instead of the slot and solo-button fields. Equal
    /// non-zero counts toggle the button, and zero and zero untoggle it and turn it off. Unequal
    /// counts with some active turn it on and leave the toggle as it is, while checked elements
    /// with none active only untoggle it. The completion test runs in every case.
    /// </summary>
    public void CompareCheckedAgainstActive() {
        //counter all Active and all Checked
        int numberOfActiveElements = 0;
        int numberOfCheckedElements = 0;
        for (int i = 0; i < TickMultipleSentencesComponents.Count; i++) {
            if (TickMultipleSentencesComponents[i].isCheckSetActive) {
                numberOfActiveElements++;
            }

            if (TickMultipleSentencesComponents[i].isChecked) {
                numberOfCheckedElements++;
            }
        }

        //if for each checked there is an active one, make the button gold otherwise leave it blue
        if (numberOfCheckedElements == numberOfActiveElements)
        {
            // if there is at least one active switch it to gold - otherwise, turn it off
            if (numberOfActiveElements > 0) {
                ButtonActions.SilentlyToggle(UIButton.Check);
            } else {
                ButtonActions.SilentlyUntoggle(UIButton.Check);
                ButtonActions.TurnOff(UIButton.Check);
            }
        } else if (numberOfActiveElements > 0) {
            ButtonActions.TurnOn(UIButton.Check);
        } else {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }

        CheckIfAllAnswersAreCorrect();
    }


    /// <summary>
    /// With the toggle on, every active component is marked selected and run through SoloCheck. The
    /// loop does not stop at a wrong one, so each active component is checked. Any wrong answer
    /// returns false; otherwise the all-correct test may start the second part, and true is
    /// returned. Components without an active slot are skipped and never count as wrong.
    /// </summary>
    public bool Check(bool checkToggled) {
        if (checkToggled) {
            int NumberOfIncorrectANswers = 0;
            for (int i = 0; i < TickMultipleSentencesComponents.Count; i++) {
                if (TickMultipleSentencesComponents[i].atleastOnSlotIsActive) {
                    TickMultipleSentencesComponents[i].soloCheckButton.isSelected = true;
                    if (!TickMultipleSentencesComponents[i].SoloCheck(false)) {
                        NumberOfIncorrectANswers++;
                    }
                }
            }

            if (NumberOfIncorrectANswers > 0) {
                return false;
            }

            CheckIfAllAnswersAreCorrect();
            return true;

        }
        // if checktogle is off, handle the sole checks that have been set on

        for (int i = 0; i < TickMultipleSentencesComponents.Count; i++) {
            // Deselecting before SoloCheck runs it in the unselected state; this branch always
            // returns false.
            if (TickMultipleSentencesComponents[i].atleastOnSlotIsActive) {
                TickMultipleSentencesComponents[i].soloCheckButton.isSelected = false;// HACK
                TickMultipleSentencesComponents[i].SoloCheck(false);
            }
        }



        return false;
    }


    public void ShowAll(bool showAllPressed) {
        //show all the answers - make sure they cant be interacted with anymore.
        for (int k = 0; k < TickMultipleSentencesComponents.Count; k++) {
            for (int i = 0; i < TickMultipleSentencesComponents[k].ListOfButtonScr.Count; i++) {
                // An option is correct when its position i appears in IndexesOfCorrectAnswers;
                // with [0, 2], options 0 and 2 show as correct and option 1 is reset.
                if (TickMultipleSentencesComponents[k].IndexesOfCorrectAnswers.IndexOf(i) != -1) {

                    TickMultipleSentencesComponents[k].ListOfButtonScr[i].SetToCorrect();


                } else {
                    TickMultipleSentencesComponents[k].ListOfButtonScr[i].SetToDefault();
                }

                TickMultipleSentencesComponents[k].ListOfButtonScr[i].GetComponent<MaskableGraphic>().raycastTarget = false; // blocks mouse input
            }
            TickMultipleSentencesComponents[k].soloCheckButton.ChangeToCheckGray();

            // Unity's object test is false for a missing or destroyed button, so components
            // without one are skipped.
            if (TickMultipleSentencesComponents[k].ShowCorrectButton) {
                TickMultipleSentencesComponents[k].ShowCorrectButton.isSelected = false; // hack
                TickMultipleSentencesComponents[k].ShowCorrectButton.SetButtonColorToBlue();
                TickMultipleSentencesComponents[k].ShowCorrectButton.gameObject.SetActive(false);// can be set to false now because answers have been shown
            }
        }
    }

    /// <summary>
    /// Handles three cases per component. An active, solo-checked component has its options reset
    /// and SoloCheck run again. An active but unchecked component has its options reopened, each
    /// keeping its selected look from isButtonSelected. A component with no active slot is reset
    /// and reopened.
    /// </summary>
    public void ReInstatePlayerSelections() {
        for (int k = 0; k < TickMultipleSentencesComponents.Count; k++) {
            if (TickMultipleSentencesComponents[k].atleastOnSlotIsActive) {
                if (TickMultipleSentencesComponents[k].soloCheckButton.isSelected) {
                    for (int i = 0; i < TickMultipleSentencesComponents[k].ListOfButtonScr.Count; i++) {
                        TickMultipleSentencesComponents[k].ListOfButtonScr[i].SetToDefault();
                    }

                    TickMultipleSentencesComponents[k].SoloCheck(false);

                    if (TickMultipleSentencesComponents[k].ShowCorrectButton) {
                        TickMultipleSentencesComponents[k].ShowCorrectButton.SetButtonColorToBlue(); // hack
                        TickMultipleSentencesComponents[k].ShowCorrectButton.GetComponent<MaskableGraphic>().raycastTarget = true;
                    }
                } else {
                    for (int i = 0; i < TickMultipleSentencesComponents[k].ListOfButtonScr.Count; i++) {
                        TickMultipleSentencesComponents[k].soloCheckButton.EnableSmallButton(); // IMPORTANT since they might not be checked at this point
                        TickMultipleSentencesComponents[k].ListOfButtonScr[i].GetComponent<MaskableGraphic>().raycastTarget = true; // unblocks mouse input

                        // Options the player had picked get SetToDefault(false) and the rest get
                        // plain SetToDefault(); isButtonSelected needs an entry for every option.
                        if(TickMultipleSentencesComponents[k].isButtonSelected[i]==true) {
                            TickMultipleSentencesComponents[k].ListOfButtonScr[i].SetToDefault(false);
                        } else {
                            TickMultipleSentencesComponents[k].ListOfButtonScr[i].SetToDefault();
                        }
                    }
                }
            } else {

                for (int i = 0; i < TickMultipleSentencesComponents[k].ListOfButtonScr.Count; i++) {
                    TickMultipleSentencesComponents[k].ListOfButtonScr[i].SetToDefault();
                    TickMultipleSentencesComponents[k].ListOfButtonScr[i].GetComponent<MaskableGraphic>().raycastTarget = true; // unblocks mouse input
                }
            }


        }
    }

    /// <summary>
    /// True as soon as any component has an active slot; an empty list gives false.
    /// </summary>
    public bool ShouldCheckReActivate() {
        for (int k = 0; k < TickMultipleSentencesComponents.Count; k++) {
            if (TickMultipleSentencesComponents[k].atleastOnSlotIsActive)
                return true;
        }

        return false;

    }

    public void TasksToStopWhenSceneUnloads() {
        //nothing right now
    }


    public Modules ReturnModuleType() {
        return Modules.Tick;
    }

    public void SecondarySoundWantsMainTrackToPause() {
        gameMaster.PauseButtonPressed();
    }

    /// <summary>
    /// Index 0 adds to mass check, 1 to mass uncheck, 2 to show all and 3 to hide all, and other
    /// indices are ignored. WriteLogic uses the same 2 and 3.
    /// </summary>
    public void RegisterAnAction(int index, System.Action action) {
        switch (index) {
            case 0:
                MassChecklSubscription += action;
                break;
            case 1:
                MassUncheckSubscription += action;
                break;
            case 2:
                ShowAllSubscription += action;
                break;
            case 3:
                HideAllSubscription += action;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Returns at the first component whose options are not all correct. The second part starts
    /// only when every component passes, including those with no active slot, and an empty list
    /// starts it straight away.
    /// </summary>
    void CheckIfAllAnswersAreCorrect() {
        for (int k = 0; k < TickMultipleSentencesComponents.Count; k++) {
            if (!TickMultipleSentencesComponents[k].AreMyOptionsAllCorrect())
                return;
        }
        TriggerSecondPart();
    }


    void TriggerSecondPart() {
        TriggerSecondPartOfExersice nextPart = transform.GetComponent<TriggerSecondPartOfExersice>();
        if (nextPart) {
            nextPart.Begin(gameMaster);
        }
    }


    public void TaskCompleted() {
        if (transform.GetComponent<TriggerSecondPartOfExersice>() != null) {
            transform.GetComponent<TriggerSecondPartOfExersice>().Begin(gameMaster);
        }
    }

    public void GetResultFromSecondaryCheck(bool secondaryCheck) {
    }

    public void HideThisTask() {
        // Hides each solo check button and makes every option ignore pointer input.
        for (int k = 0; k < TickMultipleSentencesComponents.Count; k++) {
            TickMultipleSentencesComponents[k].soloCheckButton.gameObject.SetActive(false);// hack

            for (int i = 0; i < TickMultipleSentencesComponents[k].ListOfButtonScr.Count; i++) {
                TickMultipleSentencesComponents[k].ListOfButtonScr[i].GetComponent<MaskableGraphic>().raycastTarget = false; // ommitting this results in only 1 slot ever being usable
            }

        }
    }
}
