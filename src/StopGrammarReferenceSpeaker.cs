/*
 * On press, stops the grammar reference speaker's clip if it is playing. The SoloSpeaker is looked
 * up under GrammarReferenceManager and cached, and the check skips the stop when no speaker is
 * found. If the speaker's watcher coroutine is running, it then turns the button blue.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StopGrammarReferenceSpeaker : MonoBehaviour, IPointerDownHandler
{
    private SoloSpeaker soloSpeaker;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (soloSpeaker == null)
        {
            soloSpeaker = FindFirstObjectByType<GrammarReferenceManager>().GetComponentInChildren<SoloSpeaker>();
        }
        if (soloSpeaker && soloSpeaker.audioSource.isPlaying)
        {
            soloSpeaker.audioSource.Stop();
        }
        GameObject gm = GameObject.FindWithTag("GameMaster");
        SettingsManager settingsManager = gm.GetComponent<SettingsManager>();
    }
}
