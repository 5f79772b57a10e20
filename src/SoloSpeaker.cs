/*
 * A speaker button that plays one clip on its own AudioSource. Each press flips the button between
 * blue (idle) and orange (playing). Starting playback also starts a coroutine that watches the
 * source and turns the button blue once the clip stops. Hovering enlarges the button by 4 percent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SoloSpeaker : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{

    public AudioSource audioSource;

    public AudioClip myAudioClip;

    public Texture Blue, Orange;

    bool isBlue = true;

    private IEnumerator actionsWhenAudioEndsCoroutine;
    public void ChangeButtonColor()
    {

        // The flag flips before the texture is chosen, so pressing an orange button makes it blue,
        // and OnPointerDown then stops the audio.
        isBlue = !isBlue;
        if (isBlue)
        {
            GetComponent<RawImage>().texture = Blue;
        }
        else
        {
            GetComponent<RawImage>().texture = Orange;
        }

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        ChangeButtonColor();

        if (isBlue)
            audioSource.Stop();
        else
        {
            audioSource.clip = myAudioClip;
            audioSource.Play();
            actionsWhenAudioEndsCoroutine = ActionsWhenAudioEnds_coroutine();
            StartCoroutine(actionsWhenAudioEndsCoroutine);
        }
    }
    public IEnumerator ActionsWhenAudioEnds_coroutine()
    {
        yield return null;

        // Polls once per frame until the source stops, whether the clip ended or Stop was called,
        // then resets the button to blue and clears the stored enumerator.
        while (audioSource.isPlaying)
        {
            yield return null;
        }

        gameObject.GetComponent<RawImage>().texture = Blue;
        isBlue = true;
        actionsWhenAudioEndsCoroutine = null;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = (Vector3.one) * 1.04f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }

    public void SetButtonColorToBlue()
    {
        isBlue = true;
        gameObject.GetComponent<RawImage>().texture = Blue;
    }

    /// <summary>
    /// Stops this speaker's clip and restarts the main menu music when MainMenuMusicIsOn equals 1;
    /// PlayMusic does nothing if music is already playing. This needs an object tagged GameMaster
    /// that carries a SettingsManager. The texture is left for the watcher coroutine to reset.
    /// </summary>
    public void StopPlaying()
    {
        audioSource.Stop();
        if (GameObject.FindWithTag("GameMaster").GetComponent<SettingsManager>().MainMenuMusicIsOn == 1)
        {
            SoundManager_static.PlayMusic();
        }
    }
}
