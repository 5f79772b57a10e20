/*
 * Hands its audio sources and clip arrays to SoundManager_static in Awake, and offers a fade-out
 * for the music source.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetUpStaticSoundManager : MonoBehaviour {
    public AudioSource FxAudioSource;
    public AudioSource MusicAudioSource;

    public AudioClip[] audioClips;
    public AudioClip[] musicClips;

    public void Awake() {
        SoundManager_static.Initialize(this, FxAudioSource, MusicAudioSource, audioClips, musicClips);
    }

    public float currentVolume = 1.0f;

    /// <summary>
    /// Fades music to silence over 0.6 s, then stops it and restores the volume saved at the start;
    /// a second call mid-fade at 0.5 saves 0.5 instead.
    /// </summary>
    public void StopSound() {
        currentVolume = MusicAudioSource.volume;
        LeanTween.value(gameObject, ChangeMusicVolume, currentVolume, 0f, 0.6f).setOnComplete(() => ResetVolume());
    }

    private void ResetVolume() {
        MusicAudioSource.loop = false;
        MusicAudioSource.Stop();
        MusicAudioSource.volume = currentVolume;
    }

    private void ChangeMusicVolume(float value) {
        MusicAudioSource.volume = value;
    }
}
