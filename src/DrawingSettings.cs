using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls drawing controls and sets them as specified in the preferences menu.
/// </summary>
public class DrawingSettings : MonoBehaviour
{
    /// <summary>
    /// Every change is forwarded here, so this reference must be set in the inspector.
    /// </summary>
    public FreeDraw.Drawable2 myDrawable2;

    public List<int> BrushSize = new List<int>();

    public void ChangeInDrawingColor(DrawTools drawtool, Color buttonColor, int index)
    {
        myDrawable2.SetDrawColor(drawtool, buttonColor, index);

    }

    /// <summary>
    /// IndexSize is an index into a size list, not a pixel size.
    /// </summary>
    public void ChangeInDrawingSize(DrawTools drawTool, int IndexSize)
    {
        myDrawable2.SetDrawSize(drawTool, IndexSize);
    }
}
