/*
 * On press, plays the assigned clip as a one-shot on audioSource, or plays the source's own clip
 * when no clip is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnClickTellAudioSourceToPlay : MonoBehaviour, IPointerDownHandler
{
    public AudioSource audioSource;
    [SerializeField]
    AudioClip clip;
   
    public void OnPointerDown(PointerEventData eventData)
    {
        if(clip)
        {
            audioSource.PlayOneShot(clip);
            return;
        }
        audioSource.Play();
    }    
}
