using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Progress bar of the module audio: while the audio plays, the slider shows time / clip length
/// and can be dragged to seek. The blocker covers the slider whenever the audio is not playing.
/// </summary>
public class AudioProgressBar : MonoBehaviour
{
    public AudioSource moduleAudioSource;
    public GameObject audioSliderBlocker;
    public Slider slider;

    private IEnumerator followAudioCoroutine;
    private bool isFollowingAudio;

    public void Awake()
    {
        slider.onValueChanged.AddListener(SliderMoved);
    }

    public void StartAudioBar()
    {
        StopFollowingAudio();
        slider.interactable = true;
        audioSliderBlocker.SetActive(false);
        followAudioCoroutine = FollowAudio_coroutine();
        StartCoroutine(followAudioCoroutine);
    }

    /// <summary>
    /// The slider keeps its position, so a resume continues from it.
    /// </summary>
    public void PauseAudioBar()
    {
        StopFollowingAudio();
        audioSliderBlocker.SetActive(true);
    }

    public void StopAudioBar()
    {
        StopFollowingAudio();
        slider.value = 0;
        audioSliderBlocker.SetActive(true);
    }

    public void TurnOnAudioBar()
    {
        slider.interactable = true;
    }

    /// <summary>
    /// Stops and greys the bar, like the AV buttons that are turned off with it.
    /// </summary>
    public void TurnOffAudioBar()
    {
        StopAudioBar();
        slider.interactable = false;
    }

    private void StopFollowingAudio()
    {
        if (followAudioCoroutine != null)
        {
            StopCoroutine(followAudioCoroutine);
            followAudioCoroutine = null;
        }
    }

    private IEnumerator FollowAudio_coroutine()
    {
        while (moduleAudioSource.isPlaying)
        {
            isFollowingAudio = true;
            slider.value = moduleAudioSource.time / moduleAudioSource.clip.length;
            isFollowingAudio = false;
            yield return null;
        }
        followAudioCoroutine = null;
        audioSliderBlocker.SetActive(true);
    }

    /// <summary>
    /// Only a drag by the user while the audio plays moves the audio; values set from code are
    /// ignored.
    /// </summary>
    private void SliderMoved(float value)
    {
        if (isFollowingAudio || !moduleAudioSource || !moduleAudioSource.isPlaying)
        {
            return;
        }
        moduleAudioSource.time = value * moduleAudioSource.clip.length;
    }
}
