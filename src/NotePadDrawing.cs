using System.Collections.Generic;

/// <summary>
/// The notepad of one page, one entry per notepad page in page order.
/// </summary>
public class NotePadDrawing
{
    public List<NotePadPage> listOfNotePadPages;

    public NotePadDrawing()
    {
        listOfNotePadPages = new List<NotePadPage>();
    }
}
