using UnityEngine;

/// <summary>
/// A web link button placed on the board, with the address as the user typed it.
/// </summary>
public class WebLink
{
    public Vector2 anchoredPosition;
    public string webAddress;
}
