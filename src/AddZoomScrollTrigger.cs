/*
 * Forwards scroll-wheel events on this object to WhiteboardInteraction's zoom. It does so only
 * while the last opened panel is the fifth entry of SecondaryPanels. ScrollZoom runs the same
 * check for callers outside the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class AddZoomScrollTrigger : MonoBehaviour, IScrollHandler
{
    WhiteboardInteraction whiteboardInteraction;

    public void Awake()
    {
        whiteboardInteraction = FindFirstObjectByType<WhiteboardInteraction>();
    }

    public void OnScroll(PointerEventData eventData)
    {
        // Index 4 requires SecondaryPanels to hold at least five entries.
        if (whiteboardInteraction.LastPanelOpened == whiteboardInteraction.SecondaryPanels[4])
        {
            whiteboardInteraction.ScrollZoom();
        }
    }

    public void ScrollZoom()
    {
        if (whiteboardInteraction.LastPanelOpened == whiteboardInteraction.SecondaryPanels[4])
        {
            whiteboardInteraction.ScrollZoom();
        }
    }
}
