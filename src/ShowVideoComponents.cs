/*
 * Waits two frames after starting, then asks the first ButtonsSetUpController found to show the
 * audio-video components and socket; disabling this reverts it.
 */
using UnityEngine;

public class ShowVideoComponents : MonoBehaviour {
    private ButtonsSetUpController buttonsController;

    public System.Collections.IEnumerator Start() {
        yield return null;
        yield return null;
        buttonsController = FindFirstObjectByType<ButtonsSetUpController>();
        buttonsController.ShowAVComponentsANDSocket();
    }

    public void OnDisable() {
        buttonsController.RevertFromShowAVComponentsANDSocket();
    }
}
