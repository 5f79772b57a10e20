/*
 * Data holder set in the Inspector for a group of UI buttons. It holds an audio source, a clip
 * list, the game master, an animation curve, and colours for the normal, highlighted, toggled and
 * disabled states.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractionGroupInfo : MonoBehaviour
{
    public AudioSource audioSource;
    public GameMaster gameMaster;
    public AnimationCurve curve;
    public Color normalButtonColor;
    public Color normalIconColor;
    public Color normalButtonGlowColor;
    public Color highlightedButtonColor;
    public Color toggledButtonColor;
    public Color toggledIconColor;
    public Color disabledIconColor;
    public Color disabledButtonColor;
    public List<AudioClip> Sounds = new List<AudioClip>();
}
