using System;
using System.Collections.Generic;

/// <summary>
/// One sentence of a listen-and-read text: the ClickableText pieces it is spread over and, at the
/// same index, the link index of the sentence inside each piece.
/// </summary>
[Serializable]
public class ClickableSection
{
    public List<ClickableText> script = new List<ClickableText>();
    public List<int> IndexID = new List<int>();
}
