/*
 * Makes this Image ignore pointer hits on pixels whose alpha is below 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetAlphaThreshold : MonoBehaviour {
    public void Start() {
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;
    }
}
