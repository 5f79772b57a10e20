/*
 * Speaker button for the word panel: a click stops audio that is playing; otherwise it plays the
 * clip, asking the manager to load it when none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordSearchSpeaker : MonoBehaviour
{
    public WordSearchManager wordSearchManager;
    public bool isSelected;
    
    public AudioSource audioSource;

    public void SpeakerClicked() 
    {
        isSelected = !isSelected;
        if (audioSource.isPlaying)
            audioSource.Stop();
        else
        PlaySound();
    }

    public void PlaySound()
    {
        if (audioSource.clip == null) //load the sound
        {
            wordSearchManager.LoadSound();
            return;
        }
        audioSource.Play();
    }
}
