/*
 * When enabled, finds the SoloSpeaker under the GrammarReferenceManager, including inactive
 * children. When disabled, stops that speaker if it is playing and switches its GameObject off.
 */
using UnityEngine;

public class TurnOffGrammarRefSpeakerWhenSceneUnloads : MonoBehaviour
{
    private SoloSpeaker mySoloSpeaker;

    private void OnEnable()
    {
        // If no GrammarReferenceManager exists, FindFirstObjectByType returns null and this line
        // throws.
        this.mySoloSpeaker = FindFirstObjectByType<GrammarReferenceManager>().GetComponentInChildren<SoloSpeaker>(true);

    }

    private void OnDisable()
    {
        if (this.mySoloSpeaker != null)
        {
            if (this.mySoloSpeaker.audioSource.isPlaying)
            {
                // Uses the speaker's own press handler with no event data to stop the playback.
                this.mySoloSpeaker.OnPointerDown(null);
            }

            this.mySoloSpeaker.gameObject.SetActive(false);
        }
    }

}
