/*
 * Builds a crossword grid under CrosswordTransform from a text asset, with one line per row and
 * one character per cell. GenerateCrosswordCells runs ReadTXT before CreateTable, because the
 * table is built from the lines that ReadTXT keeps.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CrosswordsCreator : MonoBehaviour
{
    public TextAsset CrosswordText;
    List<string> CleanEntries = new List<string>();


    public GameObject cellPrefab;
    public Transform CrosswordTransform;

    public void GenerateCrosswordCells()
    {
        ReadTXT();
        CreateTable();
    }


    public void ReadTXT()
    {
        // Splitting on both '\r' and '\n' leaves an empty string between each CRLF pair, and the
        // loop below drops them.
        var entries = CrosswordText.text.Split(new[] { '\r', '\n' });

        CleanEntries.Clear();

        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i] != string.Empty)
            {
                CleanEntries.Add(entries[i]);
            }
        }
    }

    public void CreateTable()
    {
        // Children are destroyed from the end so the remaining indices stay valid, and
        // DestroyImmediate clears the old cells before any new ones are added.
        for (int i = CrosswordTransform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(CrosswordTransform.GetChild(i).gameObject);
        }
        for (int i = 0; i < CleanEntries.Count; i++)
        {

            // Every row is read up to the first row's length, so each line is expected to be at
            // least that long.
            for (int j = 0; j < CleanEntries[0].Length; j++)
            {
                GameObject NewCell = Instantiate(cellPrefab, CrosswordTransform);

                NewCell.transform.GetChild(0).GetComponent<TMP_Text>().text = CleanEntries[i][j].ToString();
                
                // Names each cell by a row letter starting at 'a' and its column number, so row 0,
                // column 3 becomes "a3".
                NewCell.name = char.ConvertFromUtf32(i + 97) + j.ToString();
            }
        }
    }
}
