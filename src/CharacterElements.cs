/*
 * Serializable group of three buttons, a raw image, a text bubble, an audio source and two
 * strings, so they can be set together in the Inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public struct CharacterElements
{
    public Button buttons;
    public Button buttonsClose;
    public Button WhereIsHannahsringNowButtons;
    public string ElementString;
    public RawImage rawImages;
    public TMP_Text TMP_TextBublles;
    public AudioSource AudioCharacter;
    public string TextAnswers;

}
