/*
 * Plays numbered sections of one audio clip, each running from soundMarkers[ID] to soundMarkers[ID
 * + 1], and hides or shows the module's answer entries. RequestToPlaySection acts as a toggle. If
 * anything is playing, it stops it, whether that is its own section coroutine or the GameMaster's
 * play-all. It then starts the pressed section, unless that section was the one already playing,
 * so pressing the same button twice stops it. ID_playing, lastUsedButtonScript and
 * PlaySectionCoroutine record the running section, and the coroutine clears them when the section
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OralSummaryLogic : MonoBehaviour, IInteractiveModuleLogic {
    public GameMaster gameMaster;
    public bool isPaused;
    public AudioSource audioSource;
    /// <summary>
    /// Start times in seconds for each section, plus one extra end marker: with [0, 4.5, 9],
    /// section 1 plays from 4.5 to 9.
    /// </summary>
    public List<float> soundMarkers = new List<float>();
    public List<GameObject> entries = new List<GameObject>();
    IEnumerator SingleSoundCoroutine;
    IEnumerator AllSoundsCoroutine;
    IEnumerator PlayingAudioCoroutine;
    public ShowMoreGrammarReferenceVideoLinks moduleLinks;
    int ID_playing = -1;
    ButtonPlaySection lastUsedButtonScript = null;
    public bool isPlayAllOn = false;


    public void PassGameMaster(GameMaster theGameMaster) {
        gameMaster = theGameMaster;
    }

    public bool Check(bool isCheckPressed) {
        // there is no checking
        return true;
    }

    public void ReInstatePlayerSelections() {
        // hide all answers
        for (int i = 0; i < entries.Count; i++) {
            entries[i].SetActive(false);
        }
    }

    public AudioSource ReturnModuleAudioSource() {
        return this.audioSource;
    }


    public bool ShouldCheckReActivate() {
        return false;
    }

    public void ShowAll(bool isShowAllPressed) {
        // all answers are visible
        for (int i = 0; i < entries.Count; i++) {
            entries[i].SetActive(true);
        }
    }

    public void TasksToStopWhenSceneUnloads() {
        // Nothing
    }

    public void RequestToPlaySection(ButtonPlaySection buttonScript) {
        // Action depends on wether audio is playing or not

        if (audioSource.isPlaying) {
            if (lastUsedButtonScript != null) {
                // Stop audio and its coroutine
                audioSource.Stop();
                StopCoroutine(PlaySectionCoroutine);
                lastUsedButtonScript.SetButtonColorToBlue();
            } else {
                // this means its an automatic play all, so use the AudioControl.StopButtonPressed
                gameMaster.avController.StopButtonPressed();
            }

            // Equal IDs mean the running section's own button was pressed, so that section is only
            // stopped.
            if (buttonScript.ID != ID_playing) {
                // start play this section
                buttonScript.ChangeButtonColor();

                ID_playing = buttonScript.ID;
                PlaySectionCoroutine = PlaySection_coroutine(buttonScript);
                StartCoroutine(PlaySectionCoroutine);
                lastUsedButtonScript = buttonScript;
            }
        } else //audio is NOT playing
          {
            ID_playing = buttonScript.ID;
            lastUsedButtonScript = buttonScript;

            PlaySectionCoroutine = PlaySection_coroutine(buttonScript);
            StartCoroutine(PlaySectionCoroutine);

            lastUsedButtonScript.ChangeButtonColor();
        }
    }


    IEnumerator PlaySectionCoroutine;
    /// <summary>
    /// Seeks to the section's start marker, plays, and polls once per frame until playback stops or
    /// reaches the next marker, then stops the source and resets the button and playing state. The
    /// last section needs its end marker in soundMarkers, or the index runs past the list.
    /// </summary>
    IEnumerator PlaySection_coroutine(ButtonPlaySection buttonScript) {
        audioSource.time = soundMarkers[buttonScript.ID];
        audioSource.Play();

        while (audioSource.isPlaying && audioSource.time < soundMarkers[buttonScript.ID + 1]) {
            yield return null;
        }
        audioSource.Stop();
        ID_playing = -1;
        buttonScript.SetButtonColorToBlue();
        lastUsedButtonScript = null;
    }


    public void RestoreLastUsedButton() {
        if (lastUsedButtonScript != null) {
            lastUsedButtonScript.SetButtonColorToBlue();
        }
    }


    public Modules ReturnModuleType() {
        return Modules.OralSummary;
    }

    public void SecondarySoundWantsMainTrackToPause() {
        gameMaster.PauseButtonPressed();
    }

    public void RegisterAnAction(int index, System.Action action) {
    }

    /// <summary>
    /// The follow-up exercise starts only when a TriggerSecondPartOfExersice sits on the same
    /// GameObject.
    /// </summary>
    public void TaskCompleted() {
        if (transform.GetComponent<TriggerSecondPartOfExersice>() != null) {
            transform.GetComponent<TriggerSecondPartOfExersice>().Begin(gameMaster);
        }
    }

    public void HideThisTask() {
    }
}
