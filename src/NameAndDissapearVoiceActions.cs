using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Maps recognised words to targets by index. VoiceWords[i] belongs to targets[i] and
/// alreadyUsed[i].
/// </summary>
public class NameAndDissapearVoiceActions : MonoBehaviour, IVoiceActions
{
    public string[] VoiceWords;

    public NORBEDOR_CanYouSpotTheHobbies_Manager hobbiesManager;

    public NameItManager nameItManager;

    private AudioSource audioSource;

    public void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // alreadyUsed is sized from targets. If VoiceWords has more entries than targets, a match
        // past targets.Count throws here.
        alreadyUsed = new bool[targets.Count];
    }

    public bool[] alreadyUsed;


    public void ExecuteWordCommands(string voiceCommand)
    {

        int index = Array.IndexOf(VoiceWords, voiceCommand);

        // Each word counts once. Saying it again does not lower the remaining count a second time.
        if (index != -1 && !alreadyUsed[index])
        {

            alreadyUsed[index] = true;

            StartCoroutine(VanishTarget_coroutine(index));

            // The counter drops and the sound plays even when the vanish coroutine exits early on
            // missing setup.
            nameItManager.ChangeInObjects();

            audioSource.Play();
        }
    }

    public string[] ReturnTheVoiceWords()
    {
        return VoiceWords;
    }

    public List<GameObject> targets = new List<GameObject>();

    private IEnumerator VanishTarget_coroutine(int index)
    {


        if (hobbiesManager == null)
        {
            yield break; // This stops the coroutine
        }

        if (index < 0 || index >= targets.Count)
        {
            yield break; // Stops the coroutine if index is out of range
        }

        GameObject targetGameObject = targets[index];
        if (targetGameObject == null)
        {
            yield break; // Stops the coroutine if no GameObject is found at the index
        }

        Button selectedButton = targetGameObject.GetComponent<Button>();
        if (selectedButton == null)
        {
            yield break; // Stops the coroutine if the GameObject does not have a Button component
        }

        // The image to fill is the button's first child. If the button has no children, GetChild
        // throws.
        Image myImage = selectedButton.transform.GetChild(0).GetComponent<Image>();
        if (myImage == null)
        {
            yield break; // Stops the coroutine if the Button does not have an Image component
        }




        hobbiesManager.StartCoroutine(hobbiesManager.FillImage(myImage, selectedButton));

        yield return null;
    }
}
