using UnityEngine;

/// <summary>
/// On the canvas that holds the pop-up windows: after a layout change it brings the canvases up to
/// date and fits the video screen to its pop-up again.
/// </summary>
public class AlertCanvasRectChange : MonoBehaviour
{
    public ShowVideoManager showVideoManager;

    public void UpdateCanvasDimentions()
    {
        Canvas.ForceUpdateCanvases();
        showVideoManager.ResizeVideoScreen();
    }
}
