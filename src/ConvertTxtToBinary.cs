/*
 * On Start, this reads a TextAsset into AllTheText and splits it into textLine by line endings. It
 * then writes the whole text to Abba.bin as raw UTF-16 bytes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;

public class ConvertTxtToBinary : MonoBehaviour
{
    public TextAsset txtFile;

    public List<string> textLine = new List<string>();

    public string AllTheText;

    // Start is called before the first frame update
    void Start()
    {
        Convert();
    }

    public void Convert()
    {
        ReadTXT();
        SaveBinary();
    }

    void SaveBinary()
    {
        // The relative path is resolved against the process working directory, and FileMode.Create
        // overwrites any existing file.
        BinaryWriter myWriter = new BinaryWriter(File.Open("Abba.bin", FileMode.Create));

        // Encoding.Unicode gives UTF-16 little-endian bytes without a byte-order mark.
        // Write(byte[]) stores them with no length prefix.
        byte[] binaryData = Encoding.Unicode.GetBytes(AllTheText);
        myWriter.Write(binaryData);
        myWriter.Close();
    }

    void ReadTXT()
    {
        textLine.Clear();
        AllTheText = txtFile.text;

        string[] sentences = txtFile.text.Split(MyGameUtilities.LineEndingChars, System.StringSplitOptions.None);

        for (uint i = 0; i < sentences.Length; i++)
        {
            textLine.Add(sentences[i]);
        }
    }
}
