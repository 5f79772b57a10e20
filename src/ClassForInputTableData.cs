using System;
using System.Collections.Generic;

/// <summary>
/// The input tables of one school class, kept as JSON in its School_Class_Data file. The lists are
/// parallel: TableRawString[i] holds the rows of the page with build index SceneIndex[i], cells
/// joined with '$' and rows with '|'.
/// </summary>
[Serializable]
public class ClassForInputTableData
{
    public List<int> SceneIndex = new List<int>();
    public List<string> TableRawString = new List<string>();
}
