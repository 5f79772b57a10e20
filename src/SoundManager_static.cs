/*
 * Static access point for two AudioSources, one for effects and one for music, and two clip
 * arrays, all handed over by SetUpStaticSoundManager through Initialize. Initialize must run
 * before any other member, or these fields are still null. The effects source is a single channel,
 * so each new sound stops the one that is playing. Named helpers pick fixed slots in audioClips,
 * and delayed sounds run as coroutines on a MonoBehaviour the caller supplies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager_static
{
    private static SetUpStaticSoundManager setUpStaticSoundManager;
    internal static AudioSource fxAudioSource;
    private static AudioSource musicAudioSource;
    /// <summary>
    /// Set by Initialize; nothing here clears it.
    /// </summary>
    public static bool initialized;
    [SerializeField] private static AudioClip[] audioClips, musicClips;
    /// <summary>
    /// Set by PlayMusic and StopMusic; IsMusicPlaying reads the source itself instead.
    /// </summary>
    internal static bool isMusicPlaying;

    public static void Initialize(SetUpStaticSoundManager _setUpStaticSoundManager, AudioSource _audioSource, AudioSource _secondAudioSource, AudioClip[] _audioClips, AudioClip[] _musicClips)
    {
        initialized = true;
        setUpStaticSoundManager = _setUpStaticSoundManager;
        fxAudioSource = _audioSource;
        musicAudioSource = _secondAudioSource;
        audioClips = _audioClips;
        musicClips = _musicClips;
    }

    /// <summary>
    /// Does nothing while music is already playing, even if index names a different track;
    /// otherwise it loops musicClips[index].
    /// </summary>
    public static void PlayMusic(int index=0)
    {
        if (musicAudioSource.isPlaying ) return;
        musicAudioSource.loop = true;
        isMusicPlaying = true;
        musicAudioSource.clip = musicClips[index];
        musicAudioSource.Play();
    }

    /// <summary>
    /// Returns early when the music source is silent; the stop itself is left to the
    /// SetUpStaticSoundManager instance.
    /// </summary>
    public static void StopMusic()
    {
        if (!musicAudioSource.isPlaying) return;
        isMusicPlaying = false;
        setUpStaticSoundManager.StopSound();
    }

    /// <summary>
    /// Slots 0 to 6 of audioClips are used by PlayClick, PlayStrongClick, PlayHover,
    /// PlayTextAppearingSound, PlayExerciseResult (4 for true, 5 for false) and PlayVictorySound,
    /// so the array needs at least 7 clips.
    /// </summary>
    public static void PlayClick()
    {
        PlaySound(audioClips[0]);
    }

    internal static void PlayStrongClick()
    {
        PlaySound(audioClips[1]);
    }

    public static void PlayHover()
    {
        PlaySound(audioClips[2]);
    }

    public static void PlayTextAppearingSound()
    {
        // The only named sound played with looping on; StopAudioFX or the next PlaySound turns
        // looping off.
        PlaySound(audioClips[3], true);
    }

    public static void PlayExerciseResult(bool result)
    {
        if (result)
            PlaySound(audioClips[4]);
        else
            PlaySound(audioClips[5]);
    }
    /// <summary>
    /// The coroutine belongs to _monoBehaviour, so disabling or destroying that object cancels the
    /// pending sound.
    /// </summary>
    public static void PlayExerciseResultDelayed(MonoBehaviour _monoBehaviour,bool _result,float _delay)
    {
        if (_result)
            _monoBehaviour.StartCoroutine(PlaySoundDelayedCoroutine(audioClips[4],_delay));
        else
            _monoBehaviour.StartCoroutine(PlaySoundDelayedCoroutine(audioClips[5], _delay));
    }


    public static void PlayVictorySound()
    {
        PlaySound(audioClips[6]);
    }

    public static void StopAudioFX()
    {
        // Clears loop first so a looping sound ends and does not restart.
        fxAudioSource.loop = false;
        if (fxAudioSource.isPlaying)
            fxAudioSource.Stop();
    }

    /// <summary>
    /// Sets looping for the new clip, then cuts off whatever is playing, so effects never overlap
    /// on this source.
    /// </summary>
    internal static void PlaySound(AudioClip audioClip, bool _shouldLoop = false)
    {
        fxAudioSource.loop = _shouldLoop;
        if (fxAudioSource.isPlaying)
            fxAudioSource.Stop();

        fxAudioSource.clip = audioClip;
        fxAudioSource.Play();
    }

    public static void PlaySoundWithDelay(MonoBehaviour monoBehaviour, AudioClip audioClip,float delayInSeconds)
    {
        monoBehaviour.StartCoroutine(PlaySoundDelayedCoroutine(audioClip, delayInSeconds));
    }

    static IEnumerator PlaySoundDelayedCoroutine(AudioClip audioClip , float delayInSeconds)
    {
        yield return new WaitForSeconds(delayInSeconds);
        PlaySound(audioClip);
    }

    /// <summary>
    /// Like PlaySound but leaves loop as it was, so after PlayTextAppearingSound the new clip also
    /// loops.
    /// </summary>
    internal static void PlaySpecificSound(AudioClip audioClip)
    {
        if (fxAudioSource.isPlaying)
            fxAudioSource.Stop();

        fxAudioSource.clip = audioClip;
        fxAudioSource.Play();
    }

    internal static bool IsMusicPlaying()
    {
        return musicAudioSource.isPlaying;
    }
}
