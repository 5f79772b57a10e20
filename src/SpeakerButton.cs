/*
 * A speaker button that plays its clip on the shared effects source of SoundManager_static,
 * turning orange while playing and blue when idle. A coroutine polls that source each frame and
 * resets the button once it falls silent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class SpeakerButton : MonoBehaviour, IPointerDownHandler
{

    bool isBlue = true;

    public AudioClip audioClip;

    public Texture Blue, Orange;
    RawImage myImage;
    IEnumerator AudioPlayingCoroutine;

    public void Awake()
    {
        myImage = GetComponent<RawImage>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isBlue = !isBlue;
        if (isBlue)
        {
            myImage.texture = Blue;
            // Stops whatever is on the shared effects source, not only this button's clip.
            SoundManager_static.StopAudioFX();
        }
        else
        {
            myImage.texture = Orange;
            SoundManager_static.PlaySound(audioClip);
            AudioPlayingCoroutine = AudioPlaying_coroutine();
            StartCoroutine(AudioPlayingCoroutine);
        }
    }

    private IEnumerator AudioPlaying_coroutine()
    {
        // Waits for the shared source to go silent, so if another sound replaces this clip, the
        // button stays orange until that sound ends.
        while (SoundManager_static.fxAudioSource.isPlaying)
        {
            yield return null;
        }

        isBlue = true;
        myImage.texture = Blue;
    }
}
