/*
 * In Awake, snaps this RectTransform's anchored position to zero.
 */
using UnityEngine;

public class SetAnchoredPositionToZero : MonoBehaviour {
    private void Awake() {
        GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }
}
