using System.Collections.Generic;

/// <summary>
/// The whiteboard drawings of the whole book, as XMLManager writes it to XML. The two lists are
/// parallel: listOfPageDrawing[i] belongs to the page scene with build index listOfPageBuildID[i].
/// </summary>
public class BookData
{
    public List<int> listOfPageBuildID;
    public List<PageDrawing> listOfPageDrawing;

    public BookData()
    {
        listOfPageBuildID = new List<int>();
        listOfPageDrawing = new List<PageDrawing>();
    }
}
