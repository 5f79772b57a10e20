using System;

/// <summary>
/// One row of the imported word list: the English text and its time marks.
/// </summary>
[Serializable]
public class WordListData
{
    public string EnglishText;
    public string Timeline_0;
    public string Timeline_1;
}
