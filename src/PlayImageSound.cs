/*
 * Toggles one clip on an AudioSource when the button is pressed, and swaps its icon between the
 * play and stop sprites. A coroutine puts the play sprite back once the audio has finished.
 * Pointer presses pass animate = true. Other callers use the default of false, which toggles
 * playback without the punch animations.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class PlayImageSound : MonoBehaviour, IPointerDownHandler
{

    public AudioSource audioSource;
    public AudioClip audioClip;
    public Sprite play;
    public Sprite stop;
    private Image myImage;


    // Awake is called when the script instance is being loaded.
    public void Awake()
    {
        if(transform.childCount >=2 )
        {
            // The second child holds the play/stop icon. With fewer than two children myImage
            // stays null and every sprite swap below is skipped.
            myImage = transform.GetChild(1).GetComponent<Image>();
        }
    }

    public void OnEnable()
    {
        if(myImage)
        {
            // Re-enabling always shows the play sprite, whatever state it was in before.
            myImage.sprite = play;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        SinglePlayButtonPressed(true);
    }

    public void SinglePlayButtonPressed(bool animate = false)
    {
        //scaling and fading animations only used when the button is used while it's own,
        //not in teh sequence of the film
        if(animate && transform.childCount == 2)
        {

            LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one * 0.8f, 0.30f).setEasePunch();

            LeanTween.scale(transform.GetChild(0).gameObject, Vector3.one * 0.9f, 0.3f).setEasePunch();

            LeanTween.alpha(transform.GetChild(0).gameObject.transform as RectTransform, 1f, 0.3f).setEasePunch();

        }

        // Whatever is playing on this source, even a clip started elsewhere, is stopped by the
        // press instead of being replaced.
        if (audioSource.isPlaying)
        {
            audioSource.Stop();

            if(myImage)
            {
                myImage.sprite = play;
            }

        }
        else
        {
            audioSource.clip = audioClip;
            audioSource.Play();
            if (myImage)
            {
                myImage.sprite = stop;
            }
            // The coroutine is started only on the play branch.
            StartCoroutine(MonitorTheAudio_coroutine());
        }
    }

    public IEnumerator MonitorTheAudio_coroutine()
    {
        // The first loop waits until the source reports playback, and the second waits until
        // playback ends.
        while(!audioSource.isPlaying)
        {
            yield return null;
        }

        while (audioSource.isPlaying)
        {
            yield return null;
        }

        // The play sprite comes back however the audio ended, whether the clip finished or Stop
        // was called.
        if (myImage)
        {
            myImage.sprite = play;
        }
    }

}
