using UnityEngine;

/// <summary>
/// A hide panel placed on the board: its position and size.
/// </summary>
public class HidePanel
{
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
}
