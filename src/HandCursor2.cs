/*
 * Switches to the finger cursor while the mouse is over the collider, and back to the default on
 * exit.
 */
using UnityEngine;

public class HandCursor2 : MonoBehaviour
{
    private void OnMouseEnter()
    {
        CursorControllerStatic.CursorToFinger();

    }

    private void OnMouseExit()
    {
        CursorControllerStatic.CursorToDefault();
    }
}
