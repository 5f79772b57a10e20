using System.Collections.Generic;

/// <summary>
/// One notepad page. When hasTexture is set, its image is the PNG "BUILDINDEX-np-N.png" in
/// TempSave, N being the page's place in the notepad. peekPanel stays null when there is none.
/// </summary>
public class NotePadPage
{
    public bool hasTexture;
    public List<WebLink> listOfWebLinks;
    public List<HidePanel> listOfHidePanels;
    public PeekPanel peekPanel;
    public List<TextPanel> listOfTextPanels;

    public NotePadPage()
    {
        listOfWebLinks = new List<WebLink>();
        listOfHidePanels = new List<HidePanel>();
        listOfTextPanels = new List<TextPanel>();
    }
}
