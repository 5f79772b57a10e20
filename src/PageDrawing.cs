/// <summary>
/// What one page holds on the whiteboard: the drawing over the page itself and its notepad pages.
/// </summary>
public class PageDrawing
{
    public ScrollableDrawing scrollableDrawing;
    public NotePadDrawing notePadDrawing;

    public PageDrawing()
    {
        scrollableDrawing = new ScrollableDrawing();
        notePadDrawing = new NotePadDrawing();
    }
}
