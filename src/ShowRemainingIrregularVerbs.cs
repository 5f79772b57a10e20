/*
 * Reveals this object's children from index 10 onward, one every 0.1 seconds, the first time
 * ShowTheRemainingIrregularVerbs is called after Start.
 */
using System.Collections;
using UnityEngine;

public class ShowRemainingIrregularVerbs : MonoBehaviour {
    /// <summary>
    /// True until Start, so earlier calls are ignored; after that only the first call runs.
    /// </summary>
    private bool triggeredOnce = true;

    public void Start() {
        triggeredOnce = false;
    }

    public void ShowTheRemainingIrregularVerbs() {
        if (!triggeredOnce) {
            triggeredOnce = true;
            StartCoroutine(ActivateRemainingIV_coroutine());
        }
    }

    private IEnumerator ActivateRemainingIV_coroutine() {
        WaitForSeconds waitTime = new WaitForSeconds(0.1f);

        yield return waitTime;

        for (int i = 10; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
            yield return waitTime;
        }

        Destroy(this);
    }
}
