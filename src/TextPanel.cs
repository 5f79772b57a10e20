using TMPro;
using UnityEngine;

/// <summary>
/// A text box placed on the board. fontUsed is an index into DrawTextController.Fonts.
/// </summary>
public class TextPanel
{
    public string text;
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
    public Color BackGroundColor;
    public Color FontColor;
    public int fontsize;
    public FontStyles fontStyle;
    public int fontUsed;
}
