/*
 * Moves the assigned scrollbar to 0 in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetScrollBarToZeroAtStart : MonoBehaviour {
    public Scrollbar scrollbar;

    private void Awake() {
        scrollbar.value = 0;
    }
}
