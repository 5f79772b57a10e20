/*
 * Turns a caption text file into lines of the form "first#second" by pairing consecutive non-empty
 * lines. It writes them to Assets/Videos/Captions under the asset's name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ConvertYoutubeCaptions : MonoBehaviour
{
    public TextAsset TxTFileToConvert;
    private List<string> CleanEntries = new List<string>();

    public void ConvertUtubeCaptions()
    {
        // Splitting on '\r' and '\n' separately turns each CRLF into an extra empty entry, which
        // the next loop drops.
        string[] entries = TxTFileToConvert.text.Split(new[] { '\r', '\n' });
        CleanEntries.Clear();
        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i] != string.Empty)
            {
                CleanEntries.Add(entries[i]);
            }
        }

        List<string> targetEntries = new List<string>();
        // Lines are paired two at a time: "0:01" and "Hello" become "0:01#Hello". With an odd
        // count, the last line is left out.
        for (int i = 0; i < CleanEntries.Count - 1; i = i + 2)
        {
            targetEntries.Add(CleanEntries[i] + "#" + CleanEntries[i + 1]);
        }

        // The output uses the same name as the TextAsset, so running twice overwrites the earlier
        // result.
        StreamWriter writer = new StreamWriter("Assets/Videos/Captions/" + TxTFileToConvert.name + ".txt");

        if (!File.Exists("Assets/Videos/Captions/" + TxTFileToConvert.name + ".txt"))
        {
            File.Create("Assets/Videos/Captions/" + TxTFileToConvert.name + ".txt");
        }

        foreach (var item in targetEntries)
        {
            writer.WriteLine(item);
        }
        writer.Close();
    }


}
