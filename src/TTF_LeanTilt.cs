/*
 * Briefly flashes the target's UIShadow green and restores its previous colour after half a second
 * through a coroutine. Nothing happens when there is no target or the target has no shadow.
 */
using Coffee.UIEffects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TTF_LeanTilt : MonoBehaviour

{
    public GameObject targetObject;
    public float moveAmount = 0.5f;  // How far the object moves
    public float moveTime = 0.3f;   // Speed of movement

    public void ShowEffect()
    {
        if (targetObject == null) return;

        Vector3 startPos = targetObject.transform.position;
        
        // Get the UIShadow component
        var shadow = targetObject.GetComponent<UIShadow>();
        if (shadow != null)
        {
            // The colour is captured before the change so the coroutine can restore it.
            Color originalColor = shadow.effectColor;
            shadow.effectColor = Color.green;

            // Reset shadow color after half a second
            StartCoroutine(ResetShadowColor(shadow, originalColor, 0.5f));
        }
    }

    private IEnumerator ResetShadowColor(UIShadow shadow, Color originalColor, float delay)
    {
        yield return new WaitForSeconds(delay);
        // A destroyed Unity object compares equal to null, so this check skips the restore if the
        // shadow is destroyed during the wait.
        if (shadow != null)
        {
            shadow.effectColor = originalColor;
        }
    }

}
