/*
 * Holds the four eye toggles of one verb row and a list of clips. It plays a clip chosen by its
 * index in sounds through the assigned AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class IrregularVerbsComponent : MonoBehaviour
{
    public EyeController InfinitiveEye;
    public EyeController SimplePastEye;
    public EyeController PastParticipleEye;
    public EyeController GreekEye;

    public List<AudioClip> sounds = new List<AudioClip>();
    public AudioSource audioSource;

    public Color ValrirexBlue;


    public int id;

    public void RequestToPlaySound(int id)
    {
        // PlayOneShot lets overlapping calls layer instead of cutting each other off. id must be a
        // valid index into sounds.
        audioSource.PlayOneShot(sounds[id]);
    }




}
