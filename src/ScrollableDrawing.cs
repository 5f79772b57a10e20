using System.Collections.Generic;

/// <summary>
/// The drawing over the scrollable page. When hasTexture is set, its image is the PNG
/// "BUILDINDEX-Scrollable.png" in TempSave. A page keeps at most one peek panel, so peekPanel
/// stays null when there is none.
/// </summary>
public class ScrollableDrawing
{
    public bool hasTexture;
    public List<WebLink> listOfWebLinks;
    public List<HidePanel> listOfHidePanels;
    public PeekPanel peekPanel;
    public List<TextPanel> listOfTextPanels;

    public ScrollableDrawing()
    {
        listOfWebLinks = new List<WebLink>();
        listOfHidePanels = new List<HidePanel>();
        listOfTextPanels = new List<TextPanel>();
    }
}
