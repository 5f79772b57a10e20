/*
 * Module logic for sample answers with nothing to grade, so Check always reports success.
 * Restoring the player's view asks each WriteComponent to hide the answers whose buttons were not
 * selected, and pause requests from secondary sounds go to the GameMaster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity adds an SAMaster to the GameObject if one is missing, and keeps it from being removed
/// while this component is there.
/// </summary>
[RequireComponent(typeof(SAMaster))]
public class SampleAnswersLogic : MonoBehaviour, IInteractiveModuleLogic {

    public AudioSource audioSource;
    public List<WriteComponent> entries = new List<WriteComponent>();
    GameMaster gameMaster;
    IEnumerator PlayingAudioCoroutine;
    public ShowMoreGrammarReferenceVideoLinks moduleLinks;

    public void PassGameMaster(GameMaster theGameMaster) {
        gameMaster = theGameMaster;
    }

    public bool Check(bool isCheckPressed) {
        // nothing needs to be checked, only instructions are worth reading!
        return true;
    }

    public void ReInstatePlayerSelections() {
        for (int i = 0; i < entries.Count; i++) {
            entries[i].HideIfWasNotSelected();
        }
    }

    public AudioSource ReturnModuleAudioSource() {
        return this.audioSource;
    }


    public bool ShouldCheckReActivate() {
        return false;
    }

    public void ShowAll(bool isShowAllPressed) {
    }

    public void TasksToStopWhenSceneUnloads() {
        // nothing
    }




    public Modules ReturnModuleType() {
        return Modules.SampleAnswers;

    }


    public void SecondarySoundWantsMainTrackToPause() {
        gameMaster.PauseButtonPressed();
    }

    public void RegisterAnAction(int index, System.Action action) {
    }

    public void TaskCompleted() {
    }

    public void HideThisTask() {
    }
}
