using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
/// <summary>
/// Unity adds an SAMaster to the GameObject whenever this component is added and blocks removing it
/// while this component is present.
/// </summary>
[RequireComponent(typeof(SAMaster))]
public class ListenAndReadLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks
{
    /// <summary>
    /// Chooses which scrolling scheme ContainerMovement and PlayMedia apply.
    /// </summary>
    public ReadingMovement readingMovement;
    /// <summary>
    /// Scratch index shared by the step-based and time-based searches; each resets it before use.
    /// </summary>
    int stepCounter;
    public List<MovementSteps> movementSteps = new List<MovementSteps>();
    /// <summary>
    /// One scroll step: a section whose index is at or past ReadableLine moves the container to
    /// ContainerHeight. The search walks the list in order, so it assumes ReadableLine rises
    /// through the list.
    /// </summary>
    [Serializable]
    public class MovementSteps
    {
        public int ReadableLine;
        public int ContainerHeight;
    }

    public List<TimeSteps> timeSteps = new List<TimeSteps>();

    /// <summary>
    /// Time-based counterpart of MovementSteps: once the audio reaches ActionTime seconds the
    /// container moves to ContainerHeight, and entries are scanned in order, so ActionTime is
    /// expected to rise.
    /// </summary>
    [Serializable]
    public class TimeSteps
    {
        public float ActionTime;
        public int ContainerHeight;
    }

    public bool HasShowAll;
    /// <summary>
    /// Y the container animates to when PlayMedia starts fresh rather than resuming.
    /// </summary>
    public float customStartingY;
    public AudioClip songClip;
    public AudioClip karaokeClip;
    public GameMaster gameMaster;
    public GameObject VerticalScrollBar1;
    ScrollRect myScrollrect;

    public Transform PlayableSectionsContainer;
    public bool isPaused;
    public bool isContainerMoving;
    public AudioSource audioSource;
    /// <summary>
    /// Handles kept so each coroutine can be stopped: SingleSoundCoroutine plays one sentence,
    /// AllSoundsCoroutine tracks continuous playback, StopWatchCoroutine ends a paragraph at its
    /// end time.
    /// </summary>
    public IEnumerator SingleSoundCoroutine;
    public IEnumerator AllSoundsCoroutine;
    IEnumerator StopWatchCoroutine;
    /// <summary>
    /// Marker index at which the sentence played by C_PlaySound ends; the sentence starts at the
    /// marker one below.
    /// </summary>
    public int selectedIndex;
    public bool isPlayAllOn;
    /// <summary>
    /// Marker time whose crossing advances continuous playback to the next sentence.
    /// </summary>
    public float nextTime;
    /// <summary>
    /// Audio time seen on the previous frame of PlayAllSounds_coroutine; comparing it with the
    /// current time detects seeks, and PlayMedia resumes from it after a pause.
    /// </summary>
    public float lastAudioTime;
    public Transform contentContainer;
    /// <summary>
    /// Graphic on the content container whose raycastTarget is switched off during playback so the
    /// text takes no pointer hits.
    /// </summary>
    MaskableGraphic containtContainerMaskable;
    public float scrollArea;
    /// <summary>
    /// Non-null only while JobProcessor_coroutine is draining the line-check queue;
    /// ContainerMovement starts a new one only when it is null.
    /// </summary>
    public IEnumerator JobProsessorCoroutine;
    /// <summary>
    /// Paragraph button whose range is playing, or null when playback did not come from a paragraph
    /// button; clicking the same button again stops playback.
    /// </summary>
    public ListenAndReadParagraphButton lastUsedParagraphButton;
    public List<GameObject> PlayableLines = new List<GameObject>();
    public float WindowHeight;
    public float ContentContainerHeight;
    /// <summary>
    /// TopLimit and BottomLimit are offsets from the window top, recomputed by
    /// CalculateTheScrollArea.
    /// </summary>
    public float TopLimit;
    public float BottomLimit;
    public float TotalY;
    public float amountToMoveContainer;
    /// <summary>
    /// Fractions of WindowHeight for the top and bottom limits a highlighted line is kept between;
    /// 0.1 and 0.8 of a 400-unit window give 40 and 320.
    /// </summary>
    public float topPerscentage = 0.1f;
    public float bottomPerscentage = .8f;
    public float maxValueContainerCanBeMoved;

    /// <summary>
    /// Number of marker intervals before the first sentence: section k's audio lies between
    /// soundMarkers[k + NumberOfIntoSoundParts] and soundMarkers[k + NumberOfIntoSoundParts + 1].
    /// </summary>
    public int NumberOfIntoSoundParts = 1; // SET AT RUN TIME
    public RectTransform topLimitGG;
    public RectTransform bottomLimitGG;
    /// <summary>
    /// Index into clickableSections of the highlighted sentence, or -1 when none is highlighted.
    /// </summary>
    public int lastColoredIndex = -1;
    /// <summary>
    /// Ascending audio times in seconds that split the clip; reaching the last one ends continuous
    /// playback.
    /// </summary>
    public List<float> soundMarkers = new List<float>();
    /// <summary>
    /// Marker index continuous playback is heading toward or has just passed; FindTheIndex leaves
    /// it one below the marker it found.
    /// </summary>
    public int playAllSelectedIndex = 1;
    /// <summary>
    /// Container y saved by PauseMedia and restored by PlayMedia on resume.
    /// </summary>
    public float PausedPosition = 0f;
    public List<ClickableSection> clickableSections = new List<ClickableSection>();
    /// <summary>
    /// Queue of line positions for JobProcessor_coroutine; both lists are appended and removed in
    /// lockstep, so entry n of each belongs to the same request.
    /// </summary>
    public List<float> lineChecks = new List<float>();
    public List<float> lineChecksFirstLineHeight = new List<float>();
    /// <summary>
    /// Cached 0.1-second wait so MovementByTime_coroutine does not allocate one per poll.
    /// </summary>
    WaitForSeconds pointOne = new WaitForSeconds(.1f);

    #region awake
    public void Awake()
    {
        // Both lookups run once here, so the content container must already sit under a ScrollRect
        // and carry a MaskableGraphic.
        myScrollrect = contentContainer.GetComponentInParent<ScrollRect>();
        containtContainerMaskable = contentContainer.GetComponent<MaskableGraphic>();
    }
    #endregion

    #region swap audioTracks
    /// <summary>
    /// Swaps between the song and karaoke clips while keeping the position: time is read before the
    /// clip changes and written back after, and Play is called only if audio was playing
    /// beforehand.
    /// </summary>
    public void SwitchTrack(bool isKaraokeOn)
    {
        bool wasPlaying = audioSource.isPlaying; // Slight bug - if the track end and then KaraokeUI pressed, the track will restart........
        float lastTime = audioSource.time;
        if (isKaraokeOn)
        {
            audioSource.clip = karaokeClip;
        }
        else
        {
            audioSource.clip = songClip;
        }
        audioSource.time = lastTime;
        if (wasPlaying)
        {
            audioSource.Play();
        }
    }
    #endregion

    #region PassAGameMaster
    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
    }
    #endregion

    #region Play non stop
    /// <summary>
    /// Plays the audio range of a paragraph button. Clicking the active button again stops
    /// everything and restores scrolling and AV controls; clicking another button while one is
    /// active clears the previous button's state and jumps; with no active button, scrolling and AV
    /// controls are locked first. Playback then starts at startingSecond with
    /// PlayAllSounds_coroutine highlighting sentences and StopAudioAtEndTime halting at
    /// endingSecond.
    /// </summary>
    public void PlayASection(ListenAndReadParagraphButton listenAndReadParagraphButton)
    {
        // Same button again acts as a stop toggle and returns without starting anything.
        if (lastUsedParagraphButton == listenAndReadParagraphButton)
        {
            if (StopWatchCoroutine != null)
            {
                StopCoroutine(StopWatchCoroutine);
                StopWatchCoroutine = null;
            }
            if (AllSoundsCoroutine != null)
            {
                StopCoroutine(AllSoundsCoroutine);
                AllSoundsCoroutine = null;
            }
            lastUsedParagraphButton.SetButtonColorToBlue();
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }
            // Scrolling comes back only when the whiteboard is not zoomed.
            if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
            {
                VerticalScrollBar1.SetActive(true);
                myScrollrect.enabled = true;
            }

            containtContainerMaskable.raycastTarget = true;
            audioSource.Stop();
            audioSource.time = 0f;
            lastAudioTime = 0f;
            nextTime = 0f;
            playAllSelectedIndex = 0;
            lastUsedParagraphButton = null;
            isPlayAllOn = false;
            TurnOnAVControls(true);
            return;
        }

        // Switching paragraphs leaves the AV controls and scroll lock as they are; only the old
        // coroutines, audio and highlight are cleared.
        if (lastUsedParagraphButton != null)
        {
            MoveToParagraphPositioning(listenAndReadParagraphButton.PositionHeightInPercentage);
            if (StopWatchCoroutine != null)
            {
                StopCoroutine(StopWatchCoroutine);
                StopWatchCoroutine = null;
            }
            if (AllSoundsCoroutine != null)
            {
                StopCoroutine(AllSoundsCoroutine);
                AllSoundsCoroutine = null;
            }
            audioSource.Stop();
            lastUsedParagraphButton.SetButtonColorToBlue();
            lastUsedParagraphButton = null;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }
        }
        else
        {
            // Locks manual scrolling and text input and hides the AV controls for the length of
            // paragraph playback.
            myScrollrect.enabled = false;
            TurnOnAVControls(false);
            VerticalScrollBar1.SetActive(false);
            containtContainerMaskable.raycastTarget = false;
            MoveToParagraphPositioning(listenAndReadParagraphButton.PositionHeightInPercentage);
        }

        lastUsedParagraphButton = listenAndReadParagraphButton;
        float startTime = lastUsedParagraphButton.startingSecond;
        float endingTime = lastUsedParagraphButton.endingSecond;


        // Covers audio still running from another path, such as a single sentence or full
        // playback, so its highlight and coroutine do not overlap the new range.
        if (audioSource.isPlaying)   // - stop the random coroutine
        {
            StopSoundCoroutine();
            if (StopWatchCoroutine != null)
            {
                StopCoroutine(StopWatchCoroutine);
            }
            if (AllSoundsCoroutine != null)
            {
                StopCoroutine(AllSoundsCoroutine);
            }
            audioSource.Stop();
            audioSource.time = 0f;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }

        }
        // Picks the first marker later than startTime: with markers [0, 2, 5, 9] and startTime 3
        // this is index 2. If no marker is later, playAllSelectedIndex keeps its previous value.
        for (int i = 0; i < soundMarkers.Count; i++)
        {
            if (soundMarkers[i] > startTime)
            {
                playAllSelectedIndex = i;
                break;
            }
        }


        audioSource.time = startTime;
        nextTime = 0f;
        audioSource.Play();
        isPlayAllOn = true;
        AllSoundsCoroutine = PlayAllSounds_coroutine(startTime);         // - start the Play All, but set to start on correct audio part 
        StartCoroutine(AllSoundsCoroutine);
        StopWatchCoroutine = StopAudioAtEndTime(startTime, endingTime);
        StartCoroutine(StopWatchCoroutine);
    }

    /// <summary>
    /// Shows or hides the play/pause and stop buttons and the progress bar together; when showing,
    /// Stop is turned on only if the play/pause button is not active, and the progress slider
    /// restarts at 0.
    /// </summary>
    public void TurnOnAVControls(bool isTrue)
    {
        if (isTrue)
        {
            ButtonActions.TurnOn(UIButton.PlayPause);
            if (!ButtonActions.UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().isActive)
            {
                ButtonActions.TurnOn(UIButton.Stop);
            }

            gameMaster.avController.audioProgressBar.slider.value = 0f;
            gameMaster.avController.audioProgressBar.TurnOnAudioBar();
        }
        else
        {
            ButtonActions.TurnOff(UIButton.PlayPause);
            ButtonActions.TurnOff(UIButton.Stop);
            gameMaster.avController.audioProgressBar.TurnOffAudioBar();
        }
    }

    /// <summary>
    /// Scrolls instantly to a fraction of the scrollable range, taking the first child's height as
    /// the window: a 1000-unit container in a 400-unit window gives 600, so 0.5 moves it up by 300.
    /// </summary>
    void MoveToParagraphPositioning(float heightInPercentage)
    {
        isContainerMoving = true;
        WindowHeight = transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        ContentContainerHeight = contentContainer.GetComponent<RectTransform>().rect.height;
        maxValueContainerCanBeMoved = ContentContainerHeight - WindowHeight;
        float amountToMove = heightInPercentage * maxValueContainerCanBeMoved;
        contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.up * amountToMove;
    }

    /// <summary>
    /// Polls every 0.2 s, so playback can run up to about that long past EndTime. Stopping the
    /// audio also ends the loop in PlayAllSounds_coroutine, whose cleanup then resets the paragraph
    /// button and counters.
    /// </summary>
    public IEnumerator StopAudioAtEndTime(float StartTime, float EndTime)
    {
        WaitForSeconds fifthOfSecond = new WaitForSeconds(.2f);
        while (audioSource.time < EndTime)
        {
            yield return fifthOfSecond;
        }
        audioSource.Stop();
        audioSource.time = 0f;
        isPlayAllOn = false;
        TurnOnAVControls(true);
        containtContainerMaskable.raycastTarget = true;
    }

    /// <summary>
    /// Called once per text fragment of a newly highlighted section. In lineHeights mode it queues
    /// the fragment's position and the section's first-fragment position for
    /// JobProcessor_coroutine; in stepValues mode it tweens straight to a step height; timeValues
    /// mode does nothing here and is handled by MovementByTime_coroutine.
    /// </summary>
    public void ContainerMovement(int playableSectionIndex, int scriptIndex)
    {
        if (readingMovement == ReadingMovement.lineHeights)
        {
            float totalLineHeight = ReturnLineHeight(playableSectionIndex, scriptIndex);
            float firstLineHeight = ReturnLineHeight(playableSectionIndex, 0);
            lineChecks.Add(totalLineHeight);
            lineChecksFirstLineHeight.Add(firstLineHeight);
            if (JobProsessorCoroutine == null)
            {
                JobProsessorCoroutine = JobProcessor_coroutine();
                StartCoroutine(JobProsessorCoroutine);
            }
        }

        if (readingMovement == ReadingMovement.stepValues)
        {
            // Finds the last step whose ReadableLine is at or below the section index. With
            // ReadableLine [0, 5, 10], section 3 goes to step 0, section 7 passes step 1 and then
            // stops on it, section 5 matches step 1 directly. Starting at 1 means this mode needs
            // at least two entries.
            stepCounter = 1;
            for (int i = 0; i < movementSteps.Count; i++)
            {
                if (playableSectionIndex < movementSteps[stepCounter].ReadableLine) // Before a step change
                {
                    if (stepCounter > 0)
                    {
                        LeanTween.moveY(contentContainer.GetComponent<RectTransform>(), movementSteps[stepCounter - 1].ContainerHeight, .3f);
                    }
                    else
                    {
                        LeanTween.moveY(contentContainer.GetComponent<RectTransform>(), movementSteps[0].ContainerHeight, .3f);
                    }
                    return;
                }

                if (playableSectionIndex > movementSteps[stepCounter].ReadableLine)//  The line we are higher than the Next step down
                {
                    LeanTween.cancel(contentContainer.gameObject);
                    LeanTween.moveY(contentContainer.GetComponent<RectTransform>(), movementSteps[stepCounter].ContainerHeight, .3f);
                    if (stepCounter < movementSteps.Count - 1)
                    {
                        stepCounter++;
                    }
                }
                else
                {
                    // An exact match on ReadableLine uses that step.
                    LeanTween.cancel(contentContainer.gameObject);
                    LeanTween.moveY(contentContainer.GetComponent<RectTransform>(), movementSteps[stepCounter].ContainerHeight, .3f);
                    return;
                }

            }

        }
    }

    /// <summary>
    /// Every 0.1 s while audio plays, finds the last TimeSteps entry whose ActionTime has been
    /// reached and tweens to its height, or to 0 before the first entry. With ActionTime [5, 12]: 3
    /// s gives -1 and y 0, 8 s gives entry 0, 20 s gives entry 1. It ends on its own once audio
    /// stops or pauses.
    /// </summary>
    IEnumerator MovementByTime_coroutine()
    {
        while (audioSource.isPlaying)
        {
            yield return pointOne;
            float theTimePosition = audioSource.time;

            stepCounter = -1;

            for (int i = 0; i < timeSteps.Count; i++)
            {
                stepCounter++;

                if (theTimePosition < timeSteps[stepCounter].ActionTime) // Before a step
                {
                    stepCounter--;
                    break;
                }
            }

            if (stepCounter == -1)
            {
                LeanTween.cancel(contentContainer.gameObject);
                LeanTween.moveY(contentContainer.GetComponent<RectTransform>(), 0f, .3f);
            }
            else
            {
                LeanTween.cancel(contentContainer.gameObject);
                LeanTween.moveY(contentContainer.GetComponent<RectTransform>(), timeSteps[stepCounter].ContainerHeight, .3f);
            }
        }
    }

    /// <summary>
    /// Distance of a fragment below the container top as a positive number: the parent's local y is
    /// negated and the fragment's local y subtracted, so a parent at -300 holding a fragment at -20
    /// gives 320.
    /// </summary>
    public float ReturnLineHeight(int playableSectionIndex, int scriptIndex)
    {
        Vector3 offSet = clickableSections[playableSectionIndex].script[scriptIndex].gameObject.transform.localPosition;
        return -clickableSections[playableSectionIndex].script[scriptIndex].transform.parent.transform.localPosition.y - offSet.y;
    }

    /// <summary>
    /// Drains the queue front first, one request every 0.01 s, then clears its own handle so
    /// ContainerMovement can start a fresh one.
    /// </summary>
    IEnumerator JobProcessor_coroutine()
    {
        while (lineChecks.Count > 0)
        {
            CheckIfTextNeedsToBeMoved(lineChecks[0], lineChecksFirstLineHeight[0]);
            lineChecks.RemoveAt(0);
            lineChecksFirstLineHeight.RemoveAt(0);
            yield return new WaitForSeconds(.01f);
        }
        JobProsessorCoroutine = null;
    }

    public void CheckIfTextNeedsToBeMoved(float lineHeight, float firstLineHeight)
    {
        RectTransform locationContainer = contentContainer.GetComponent<RectTransform>();
        CalculateTheScrollArea();
        maxValueContainerCanBeMoved = ContentContainerHeight - WindowHeight;
        TotalY = lineHeight;

        if (TotalY - locationContainer.anchoredPosition.y > BottomLimit)
        {
            amountToMoveContainer = firstLineHeight - TopLimit - 41; // the 41f is hardcode from size.y of LinkClick
            amountToMoveContainer = Mathf.Clamp(amountToMoveContainer, 0, maxValueContainerCanBeMoved);
            LeanTween.cancel(locationContainer.gameObject);
            LeanTween.moveY(locationContainer, amountToMoveContainer, .2f);
            return;
        }
        if (TotalY - locationContainer.anchoredPosition.y < TopLimit)
        {
            amountToMoveContainer = TotalY - TopLimit - 41; // the 41f is hardcode from size.y of LinkClick
            amountToMoveContainer = Mathf.Clamp(amountToMoveContainer, 0, maxValueContainerCanBeMoved);
            locationContainer.anchoredPosition = Vector2.up * amountToMoveContainer;
        }
    }

    /// <summary>
    /// Refreshes both heights and turns the percentages into limits on each check, so layout
    /// changes are picked up.
    /// </summary>
    public void CalculateTheScrollArea()
    {
        WindowHeight = transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        ContentContainerHeight = contentContainer.GetComponent<RectTransform>().rect.height;
        TopLimit = WindowHeight * topPerscentage;
        BottomLimit = WindowHeight * bottomPerscentage;
    }
    #endregion

    #region Interface Calls

    /// <summary>
    /// The argument is ignored; this module always reports a pass.
    /// </summary>
    public bool Check(bool checkToggled)
    {
        return true;
    }

    /// <summary>
    /// Runs the actions registered under index 2 by RegisterAnAction, only when HasShowAll is set;
    /// the argument is ignored.
    /// </summary>
    public void ShowAll(bool showAllPressed)
    {

        if (HasShowAll)
        {
            if (ShowAllSubscription != null)
            {
                ShowAllSubscription.Invoke();
            }
        }
    }

    /// <summary>
    /// Undoes show-all by running the index 3 subscribers, under the same HasShowAll condition.
    /// </summary>
    public void ReInstatePlayerSelections()
    {
        if (HasShowAll)
        {
            if (HideAllSubscription != null)
            {
                HideAllSubscription.Invoke();
            }
        }
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    /// <summary>
    /// Starts or resumes continuous playback and locks manual scrolling. A paused session restores
    /// the saved scroll and resumes from lastAudioTime; otherwise the container animates to
    /// customStartingY, any highlight is cleared and playback goes on from the source's current
    /// time. timeValues mode also starts the time-based scroll coroutine.
    /// </summary>
    public void PlayMedia()
    {
        if (audioSource.clip == null)
        {
            Debug.LogError("<color=Color.Blue>*****NO AUDIOCLIP IN AUDIOSOURCE******</color>");
            return;
        }
        myScrollrect.enabled = false;
        VerticalScrollBar1.SetActive(false);
        containtContainerMaskable.raycastTarget = false;
        if (isPaused)
        {
            contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.up * PausedPosition;
            PlayAllSounds(lastAudioTime);
            isPaused = false;
        }
        else
        {
            LeanTween.move(contentContainer.GetComponent<RectTransform>(), new Vector2(0f, customStartingY), .3f);
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
            }
            lastColoredIndex = -1;
            PlayAllSounds(audioSource.time);
        }
        if(readingMovement == ReadingMovement.timeValues)
        {
            StartCoroutine(MovementByTime_coroutine());
        }
    }

    /// <summary>
    /// Saves the scroll position and pauses. AllSoundsCoroutine is stopped in the same call, before
    /// it can see the audio has stopped, so its end-of-playback cleanup does not run and the
    /// highlight and counters stay for PlayMedia to resume. Pending line checks are dropped.
    /// </summary>
    public void PauseMedia()
    {
        PausedPosition = contentContainer.GetComponent<RectTransform>().anchoredPosition.y;
        isPaused = true;
        audioSource.Pause();

        if (AllSoundsCoroutine != null)
        {
            StopCoroutine(AllSoundsCoroutine);
        }

        if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
        {
            myScrollrect.enabled = true;
            VerticalScrollBar1.SetActive(true);
        }

        containtContainerMaskable.raycastTarget = true;

        if (JobProsessorCoroutine != null)
        {
            StopCoroutine(JobProsessorCoroutine);
            JobProsessorCoroutine = null;
        }
        lineChecks.Clear();
        lineChecksFirstLineHeight.Clear();
    }

    /// <summary>
    /// Resets playback to the start. Highlight and marker index are cleared only if audio was
    /// playing or paused; times, the line-check queue and input blocking are reset in every case.
    /// The container returns to 0 only when no paragraph button is active and
    /// SceneDetails.loadingPageComplete is false.
    /// </summary>
    public void StopMedia()
    {
        ButtonActions.UIButtons[(int)UIButton.Stop].GetComponent<MyUIStopButton>().DisableInteraction(); // Works with ReadText at the moment
        isPlayAllOn = false;
        if (audioSource.isPlaying || isPaused)
        {
            isPaused = false;
            StopSoundCoroutine();
            PausedPosition = 0f;
            playAllSelectedIndex = 0;

            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }

            audioSource.Stop();
        }
        selectedIndex = 0;
        audioSource.time = 0f;
        nextTime = 0f;
        if (lastUsedParagraphButton == null && !SceneDetails.loadingPageComplete)
        {
            LeanTween.move(contentContainer.GetComponent<RectTransform>(), new Vector2(0f, 0f), .3f);
        }
        if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
        {
            myScrollrect.enabled = true;
            VerticalScrollBar1.SetActive(true);
        }
        containtContainerMaskable.raycastTarget = true;
        if (JobProsessorCoroutine != null)
        {
            StopCoroutine(JobProsessorCoroutine);
            JobProsessorCoroutine = null;
        }
        lineChecks.Clear();
        lineChecksFirstLineHeight.Clear();
        lastAudioTime = 0f;
    }
    #endregion

    #region Play Single Sentance
    /// <summary>
    /// Plays one sentence from a click. linkId must parse as an integer index into
    /// clickableSections, or int.Parse throws. Both branches highlight the section and start
    /// C_PlaySound with selectedIndex = link + NumberOfIntoSoundParts + 1; when audio is already
    /// playing, the current sentence coroutine, highlight and audio are stopped first.
    /// </summary>
    public void FirstTextClickCall(ClickableText newClickableText) // Clicking the first sentance, or click first sentance after another
    {
        int NewTextLinkId = int.Parse(newClickableText.linkId);
        if (!audioSource.isPlaying) // Case - audiosource is not playing, this will be the only sentance played
        {
            for (int i = 0; i < clickableSections[NewTextLinkId].script.Count; i++)            // Color in this new sentance
            {
                // Link points are calculated from each fragment's IndexID entry before it is
                // coloured.
                clickableSections[NewTextLinkId].script[i].CalculateLinkPoints(clickableSections[NewTextLinkId].IndexID[i]);
                clickableSections[NewTextLinkId].script[i].AddColourText(clickableSections[NewTextLinkId].IndexID[i]);
            }
            lastColoredIndex = NewTextLinkId;
            selectedIndex = NewTextLinkId + NumberOfIntoSoundParts + 1;
            StartSoundCoroutine();                  // Play This new sentance                       
        }
        else                                                                    // Case - ListenAndRead is Playing Play All
        {
            StopSoundCoroutine();

            // Clears whichever sentence is currently highlighted, if any.
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++) // Remove last sentance
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
            }
            audioSource.Stop();

            for (int i = 0; i < clickableSections[NewTextLinkId].script.Count; i++)            // Color in this new sentance
            {
                clickableSections[NewTextLinkId].script[i].CalculateLinkPoints(clickableSections[NewTextLinkId].IndexID[i]);
                clickableSections[NewTextLinkId].script[i].AddColourText(clickableSections[NewTextLinkId].IndexID[i]);
            }
            lastColoredIndex = NewTextLinkId;
            selectedIndex = NewTextLinkId + NumberOfIntoSoundParts + 1;
            StartSoundCoroutine();
        }
    }
    #endregion

    #region Play All sounds in order
    /// <summary>
    /// Starts continuous playback and its tracking coroutine. If audio is already playing, the
    /// single-sentence coroutine and highlight are cleared and the tracker is seeded with
    /// soundMarkers[NumberOfIntoSoundParts], the start of the first sentence. The audio position
    /// itself is set from the lastAudioTime field after Play.
    /// </summary>
    public void PlayAllSounds(float time)
    {
        if (audioSource.isPlaying)
        {
            StopSoundCoroutine();
            audioSource.Stop();
            audioSource.time = 0f;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }
            playAllSelectedIndex = 0;
            time = soundMarkers[NumberOfIntoSoundParts];
        }
        audioSource.Play();
        audioSource.time = lastAudioTime;
        isPlayAllOn = true;
        AllSoundsCoroutine = PlayAllSounds_coroutine(time);
        StartCoroutine(AllSoundsCoroutine);
    }

    /// <summary>
    /// Re-synchronises after a seek: clears the highlight, walks forward from index to the first
    /// marker later than the current time (capped at the last marker and 200 steps), sets nextTime
    /// to it and highlights the sentence ending there. With NumberOfIntoSoundParts 1, markers [0,
    /// 2, 5, 9] and time 3 it stops at index 2, highlights section 0 and leaves
    /// playAllSelectedIndex at 1.
    /// </summary>
    void FindTheIndex(int index)
    {
        if (lastColoredIndex != -1)
        {
            for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
            {
                clickableSections[lastColoredIndex].script[i].RemoveColourText();
            }
            lastColoredIndex = -1;
        }

        int checkStopValue = 0;
        playAllSelectedIndex = index;
        // Stops at the last marker if the time is past it.
        while (playAllSelectedIndex < soundMarkers.Count - 1 && audioSource.time >= soundMarkers[playAllSelectedIndex] && checkStopValue < 200)
        {
            checkStopValue++;
            playAllSelectedIndex++;
        }
        nextTime = soundMarkers[playAllSelectedIndex];
        // Intro parts have no text, so nothing is highlighted while the index is within them.
        if (playAllSelectedIndex >= NumberOfIntoSoundParts + 1)
        {
            int PlayableSectionIndex = playAllSelectedIndex - NumberOfIntoSoundParts - 1;
            for (int i = 0; i < clickableSections[PlayableSectionIndex].script.Count; i++)            // Color in this new sentance
            {
                clickableSections[PlayableSectionIndex].script[i].CalculateLinkPoints(clickableSections[PlayableSectionIndex].IndexID[i]);
                clickableSections[PlayableSectionIndex].script[i].AddColourText(clickableSections[PlayableSectionIndex].IndexID[i]);
                ContainerMovement(PlayableSectionIndex, i);
            }
            lastColoredIndex = PlayableSectionIndex;
        }
        playAllSelectedIndex--;
    }
    #endregion

    #region Playing In Array Order
    /// <summary>
    /// Per-frame tracker for continuous playback. After waiting for the source to report playing,
    /// it compares each frame's time with the last: a backward jump rescans from marker 0, a
    /// forward jump over 0.1 s rescans from the current index, and crossing nextTime advances one
    /// marker and highlights its sentence. Reaching the last marker stops the audio and calls the
    /// AV controller's stop. When playing ends without this coroutine being stopped, the code after
    /// the loop resets highlight, UI and counters.
    /// </summary>
    public IEnumerator PlayAllSounds_coroutine(float time = 0f)
    {
        lastAudioTime = time;
        // Waits frame by frame until the audio is playing.
        do
        {
            if (!audioSource.isPlaying)
            {
                yield return null;
            }
        } while (!audioSource.isPlaying);
        while (audioSource.isPlaying)
        {
            if (lastAudioTime > audioSource.time)
            {
                FindTheIndex(0);        //case Stop Btn or play again         
            }
            else if (audioSource.time > lastAudioTime + 0.1f) // Case clicking on Link
            {
                FindTheIndex(playAllSelectedIndex);
            }
            else if (audioSource.time > nextTime) // Case is Play All
            {
                if (playAllSelectedIndex < soundMarkers.Count - 1)      // PlayAll has more than just the story
                {
                    playAllSelectedIndex++;
                    nextTime = soundMarkers[playAllSelectedIndex];
                    int moveNum = playAllSelectedIndex - NumberOfIntoSoundParts - 1;
                    if (moveNum >= 0)
                    {
                        ColorInNewLine(moveNum);
                    }
                }
                else
                {
                    audioSource.Stop();
                    gameMaster.avController.StopButtonPressed();
                    selectedIndex = 0;
                    audioSource.time = 0f;
                    if (lastColoredIndex != -1)
                    {
                        for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                        {
                            clickableSections[lastColoredIndex].script[i].RemoveColourText();
                        }
                        lastColoredIndex = -1;
                    }
                    isPlayAllOn = false;
                    break;
                }
            }
            lastAudioTime = audioSource.time;
            yield return null;
        }
        yield return null;
        if (lastColoredIndex != -1)
        {
            for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
            {
                clickableSections[lastColoredIndex].script[i].RemoveColourText();
            }
            lastColoredIndex = -1;
        }

        // The AV buttons and bar are reset only when the video window is not the one showing.
        if (VisibleWindowModel_static.VisibleWindow != VisibleWindows.Video)
        {
            gameMaster.avController.PlayPauseButtonSetToReady();
            ButtonActions.DisableButton(UIButton.Stop);
            audioSource.time = 0f;
            gameMaster.avController.ResetAudioBar();
        }

        // Full-track playback returns the container to the top two seconds later, while paragraph
        // playback releases its button instead. Invoke finds the method by its name string, so
        // renaming MoveContentContainerToZero breaks this call.
        if (lastUsedParagraphButton == null)
        {
            Invoke("MoveContentContainerToZero", 2f);
        }
        else
        {
            lastUsedParagraphButton.SetButtonColorToBlue();
            lastUsedParagraphButton = null;
        }

        if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
        {
            myScrollrect.enabled = true;
            VerticalScrollBar1.SetActive(true);
            containtContainerMaskable.raycastTarget = true;
        }
        selectedIndex = 0;
        audioSource.time = 0f;
        playAllSelectedIndex = 0;
        nextTime = 0f;
        lineChecks.Clear();
        lineChecksFirstLineHeight.Clear();
        lastAudioTime = 0f;
    }
    #endregion

    /// <summary>
    /// Target of the delayed Invoke in PlayAllSounds_coroutine; snaps without tweening.
    /// </summary>
    void MoveContentContainerToZero()
    {
        contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Moves the highlight to section TextLinkID, calling ContainerMovement for each fragment so
    /// scrolling follows the new line.
    /// </summary>
    public void ColorInNewLine(int TextLinkID)
    {
        if (lastColoredIndex != -1)
        {
            for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
            {
                clickableSections[lastColoredIndex].script[i].RemoveColourText();
            }
            lastColoredIndex = -1;
        }

        for (int i = 0; i < clickableSections[TextLinkID].script.Count; i++)
        {
            clickableSections[TextLinkID].script[i].CalculateLinkPoints(clickableSections[TextLinkID].IndexID[i]);
            ContainerMovement(TextLinkID, i);
            clickableSections[TextLinkID].script[i].AddColourText(clickableSections[TextLinkID].IndexID[i]);
        }
        lastColoredIndex = TextLinkID;
    }
    #region Play One sentance
    /// <summary>
    /// Overwrites SingleSoundCoroutine without stopping the coroutine it held.
    /// </summary>
    public void StartSoundCoroutine()
    {
        SingleSoundCoroutine = C_PlaySound();
        StartCoroutine(SingleSoundCoroutine);
    }

    public void StopSoundCoroutine()
    {
        if (SingleSoundCoroutine != null)
        {
            StopCoroutine(SingleSoundCoroutine);
            SingleSoundCoroutine = null;
        }
    }

    /// <summary>
    /// Jumps to soundMarkers[selectedIndex - 1], waits frame by frame until
    /// soundMarkers[selectedIndex], then stops, rewinds and clears that section's highlight. With
    /// NumberOfIntoSoundParts 1 and link 2, selectedIndex is 4, so it plays from marker 3 to marker
    /// 4. Play is called before the time is set.
    /// </summary>
    IEnumerator C_PlaySound()
    {
        audioSource.Play();
        audioSource.time = soundMarkers[selectedIndex - 1];
        while (audioSource.time < soundMarkers[selectedIndex])
        {
            yield return null;
        }
        audioSource.Stop();
        audioSource.time = 0f;
        for (int i = 0; i < clickableSections[selectedIndex - NumberOfIntoSoundParts - 1].script.Count; i++)
        {
            clickableSections[selectedIndex - NumberOfIntoSoundParts - 1].script[i].RemoveColourText();
        }
        lastColoredIndex = -1;
    }

    #endregion

    public AudioSource ReturnModuleAudioSource()
    {
        return audioSource;
    }

    /// <summary>
    /// Stops the progress bar's coroutines and every coroutine on this object, including
    /// MovementByTime_coroutine, which has no stored handle.
    /// </summary>
    public void TasksToStopWhenSceneUnloads()
    {
        gameMaster.avController.audioProgressBar.StopAllCoroutines();
        StopAllCoroutines();
    }

    public Modules ReturnModuleType()
    {
        return Modules.ListenAndRead;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
        gameMaster.PauseButtonPressed();
    }

    /// <summary>
    /// Maps an index to a multicast delegate: 0 MassChecklSubscription, 1 MassUncheckSubscription,
    /// 2 ShowAllSubscription, 3 HideAllSubscription; other indices are ignored. Adding the same
    /// action twice makes it run twice.
    /// </summary>
    public void RegisterAnAction(int index, System.Action action)
    {
        switch (index)
        {
            case (0):
                MassChecklSubscription += action;
                break;
            case (1):
                MassUncheckSubscription += action;
                break;
            case (2):
                ShowAllSubscription += action;
                break;
            case (3):
                HideAllSubscription += action;
                break;
        }
    }
    /// <summary>
    /// Hands off to a TriggerSecondPartOfExersice on the same GameObject when one exists, passing
    /// the GameMaster; otherwise does nothing.
    /// </summary>
    public void TaskCompleted()
    {
        if (GetComponent<TriggerSecondPartOfExersice>() != null)
        {
            GetComponent<TriggerSecondPartOfExersice>().Begin(gameMaster);
        }
    }
    /// <summary>
    /// Show and hide subscribers run from ShowAll and ReInstatePlayerSelections; in this class the
    /// mass check and uncheck delegates are only filled, by RegisterAnAction.
    /// </summary>
    public System.Action ShowAllSubscription;
    public System.Action HideAllSubscription;
    public System.Action MassChecklSubscription;
    public System.Action MassUncheckSubscription;

    public void GetResultFromSecondaryCheck(bool secondaryCheck)
    {

    }

    public void HideThisTask()
    {
    }
}
