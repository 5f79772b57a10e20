/*
 * Parses a semicolon-separated TextAsset into WordListData entries on Start, one entry per line,
 * taking the first field as EnglishText and a possibly shortened second field as Timeline_0.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ImportExcelData : MonoBehaviour
{
    public TextAsset xlfile;

    public List<WordListData> DataEntries = new List<WordListData>();

    public List<string> CountriesList = new List<string>();

    public List<bool> subscribed = new List<bool>{true, false};

    public List<Material> Colours = new List<Material>();

    // Use this for initialization
    void Start()
    {
        InportExcelString();

    }


    public void InportExcelString()
    {
        string[] lineData = xlfile.text.Split('\n');


        // Starts at 1 to skip the first line and stops before the last piece, which is empty when
        // the text ends with a newline; each line read needs at least two fields or rowData[1]
        // throws.
        for (int line = 1; line < lineData.Length - 1; line++)
        {
            string[] rowData = lineData[line].Split(';');

            WordListData entry = new WordListData();

            entry.EnglishText = rowData[0];

            // Keeps the field whole when it has no comma or at most one character after the comma;
            // otherwise it cuts to two characters after the comma, so 3,5 stays as it is and 3,456
            // becomes 3,45.
            if (rowData[1].IndexOf(',') < 0 || rowData[1].Length - (rowData[1].IndexOf(',')) <= 2)
            {
                entry.Timeline_0 = rowData[1];
                entry.Timeline_1 = "";
            }
            else
            {
                entry.Timeline_0 = rowData[1].Substring(0, rowData[1].IndexOf(',') + 3);

            }

            DataEntries.Add(entry);

        }

        CountriesList.Sort();

    }




}
