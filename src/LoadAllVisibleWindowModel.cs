using UnityEngine;

/// <summary>
/// Publishes these scene references into VisibleWindowModel_static, then removes itself. It must
/// run its Awake before anything reads them.
/// </summary>
public class LoadAllVisibleWindowModel : MonoBehaviour
{
    public GameObject UIPanelBlockers;

    public GameObject PaintingPanelBlockers;

    /// <summary>
    /// This is a unqiue Case 
    /// But we wanted to keep the uniformity in the code
    /// So we are adding this 
    /// </summary>
    public GameObject audioProgressBars;
    public ShowVideoManager showVideoManagers;
    public WhiteboardInteraction whiteboardInteractions;

    public AVController avController;

    private void Awake()
    {
        VisibleWindowModel_static.UIPanelBlocker = UIPanelBlockers;
        VisibleWindowModel_static.PaintingPanelBlocker = PaintingPanelBlockers;
        VisibleWindowModel_static.audioProgressBar = audioProgressBars;
        VisibleWindowModel_static.showVideoManager = showVideoManagers;
        VisibleWindowModel_static.whiteboardInteraction = whiteboardInteractions;
        VisibleWindowModel_static.avController = avController;
        // Removes only this component, not the GameObject.
        Destroy(this);
    }
}
