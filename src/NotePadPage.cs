/// <summary>
/// One notepad page, holding what a scrollable drawing holds. When hasTexture is set, its image is
/// the PNG "BUILDINDEX-np-N.png" in TempSave, N being the page's place in the notepad. peekPanel
/// stays null when there is none.
/// </summary>
public class NotePadPage : ScrollableDrawing
{
}
