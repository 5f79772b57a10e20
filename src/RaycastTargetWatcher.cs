/*
 * Logs each change of the raycastTarget flag on this GameObject's Graphic, with a stack trace.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaycastTargetWatcher : MonoBehaviour
{
    private Graphic g;
    private bool lastValue;

    void Awake()
    {
        g = GetComponent<Graphic>();
        // Without a Graphic, Update returns at once every frame.
        if (g != null) lastValue = g.raycastTarget;
    }

    void Update()
    {
        if (g == null) return;
        if (g.raycastTarget != lastValue)
        {
            // Changes are noticed once per frame, so the stack trace shows Update, not the code
            // that set the flag. Toggles that return to the old value within one frame go
            // unlogged.
            Debug.Log($"RaycastTarget changed to {g.raycastTarget} on {gameObject.name}\n" + System.Environment.StackTrace);
            lastValue = g.raycastTarget;
        }
    }
}
