/*
 * Toggles, shows or hides a list of target objects, either by activating the GameObjects or by
 * enabling their TMP_Text components.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowAndHide : MonoBehaviour {
    public List<GameObject> targets = new();
    public bool disableTMPComponentsInstead;

    /// <summary>
    /// Decides per target rather than by disableTMPComponentsInstead: a target with TMP_Text has
    /// that component flipped, others flip from activeInHierarchy, so a target under an inactive
    /// parent is set active.
    /// </summary>
    public void ShowHide() {
        for (int i = 0; i < targets.Count; i++) {
            if (targets[i].GetComponent<TMPro.TMP_Text>()) {
                targets[i].GetComponent<TMPro.TMP_Text>().enabled = !targets[i].GetComponent<TMPro.TMP_Text>().enabled;
            } else {
                targets[i].SetActive(!targets[i].activeInHierarchy);
            }
        }
    }

    public void Show() {
        // With the flag set, every target must have a TMP_Text component.
        if (disableTMPComponentsInstead) {
            for (int i = 0; i < targets.Count; i++) {
                targets[i].GetComponent<TMPro.TMP_Text>().enabled = true;
            }
        } else {
            for (int i = 0; i < targets.Count; i++) {
                targets[i].SetActive(true);
            }
        }
    }

    public void Hide() {
        if (disableTMPComponentsInstead) {
            for (int i = 0; i < targets.Count; i++) {
                Debug.Log(gameObject.name);
                targets[i].GetComponent<TMPro.TMP_Text>().enabled = false;
            }
        } else {
            for (int i = 0; i < targets.Count; i++) {
                targets[i].SetActive(false);
            }
        }
    }
}
