/*
 * When foodPrint is called on an active object, turns on each inactive descendant one at a time in
 * GetComponentsInChildren order, which includes inactive ones because of the true argument, and
 * waits delayBetweenActivations seconds after each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateObjectsFootPrint : MonoBehaviour
{
    public float delayBetweenActivations = 1f;
    Transform[] childObjects;

    public void foodPrint()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        childObjects = GetComponentsInChildren<Transform>(true);

        StartCoroutine(ActivateChildrenInOrder());
    }

    private IEnumerator ActivateChildrenInOrder()
    {
        
        foreach (Transform child in childObjects)
        {

            // The returned array includes this object itself, so it is skipped here; children that
            // are already active are passed over with no wait.
            if (child != transform && !child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(true);

                yield return new WaitForSeconds(delayBetweenActivations);
            }
        }
    }


}
