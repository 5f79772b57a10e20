using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound manager of a module: plays the main track for the AV buttons and the sample answers that
/// the SAButtons ask for, both on one AudioSource. A listen-and-read module keeps its own playback,
/// so the AV calls are passed on to it.
/// </summary>
public class SAMaster : MonoBehaviour
{
    public AudioClip mainTrack;
    public AudioSource audioSource;
    /// <summary>
    /// Sample answer clips, indexed by SAButton.ID.
    /// </summary>
    public List<AudioClip> SAClips = new List<AudioClip>();
    public GameMaster gameMaster;
    public ListenAndReadLogic ListenAndReadLogic;

    private IEnumerator mainTrackCoroutine;
    private IEnumerator currentSACoroutine;

    public void Awake()
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        ListenAndReadLogic = GetComponent<ListenAndReadLogic>();
    }

    /// <summary>
    /// A sample answer in progress is dropped. A source still holding another clip goes back to
    /// the main track from its start; a paused main track resumes where it was.
    /// </summary>
    public void PlayMedia()
    {
        StopTheCurrentSACoroutine();
        if (ListenAndReadLogic != null)
        {
            ListenAndReadLogic.PlayMedia();
            return;
        }

        if (audioSource.clip != mainTrack)
        {
            audioSource.clip = mainTrack;
            audioSource.time = 0f;
        }
        audioSource.Play();

        StopTheMainTrackCoroutine();
        mainTrackCoroutine = MainTrack_coroutine();
        StartCoroutine(mainTrackCoroutine);
    }

    /// <summary>
    /// The tracking coroutine is stopped first, so a pause is never taken for the end of the track.
    /// </summary>
    public void PauseMedia()
    {
        StopTheMainTrackCoroutine();
        if (ListenAndReadLogic != null)
        {
            ListenAndReadLogic.PauseMedia();
            return;
        }
        audioSource.Pause();
    }

    public void StopMedia()
    {
        StopTheMainTrackCoroutine();
        if (ListenAndReadLogic != null)
        {
            ListenAndReadLogic.StopMedia();
            return;
        }
        audioSource.Stop();
    }

    /// <summary>
    /// With no button, or with the button whose answer is playing, the sample answer stops. Any
    /// other button plays its answer, after the module has paused a playing main track.
    /// </summary>
    public void RequestToPlaySASound(SAButton button = null)
    {
        bool sameAnswerIsPlaying = button != null && audioSource.isPlaying && audioSource.clip == SAClips[button.ID];

        if (currentSACoroutine != null)
        {
            StopTheCurrentSACoroutine();
            audioSource.Stop();
        }

        if (button == null || sameAnswerIsPlaying)
        {
            return;
        }

        if (audioSource.isPlaying && audioSource.clip == mainTrack)
        {
            GetComponent<IInteractiveModuleLogic>().SecondarySoundWantsMainTrackToPause();
        }

        audioSource.clip = SAClips[button.ID];
        audioSource.time = 0f;
        audioSource.Play();
        currentSACoroutine = SAPlaying_coroutine();
        StartCoroutine(currentSACoroutine);
    }

    public void StopTheCurrentSACoroutine()
    {
        if (currentSACoroutine != null)
        {
            StopCoroutine(currentSACoroutine);
            currentSACoroutine = null;
        }
    }

    public void StopTheMainTrackCoroutine()
    {
        if (mainTrackCoroutine != null)
        {
            StopCoroutine(mainTrackCoroutine);
            mainTrackCoroutine = null;
        }
    }

    /// <summary>
    /// Lasts as long as the sample answer plays; while it runs, a request to stop has an answer to
    /// stop.
    /// </summary>
    private IEnumerator SAPlaying_coroutine()
    {
        while (audioSource.isPlaying)
        {
            yield return null;
        }
        currentSACoroutine = null;
    }

    /// <summary>
    /// When the main track plays to its end, the AV controls are set back as if Stop was pressed.
    /// </summary>
    private IEnumerator MainTrack_coroutine()
    {
        while (audioSource.isPlaying)
        {
            yield return null;
        }
        mainTrackCoroutine = null;
        gameMaster.avController.StopButtonPressed();
    }
}
