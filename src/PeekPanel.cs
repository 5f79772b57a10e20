using UnityEngine;

/// <summary>
/// The peek panel of a page: its position and size.
/// </summary>
public class PeekPanel
{
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
}
