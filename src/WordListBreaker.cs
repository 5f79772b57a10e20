/*
 * Splits a word-list text asset into per-lesson CSV files. FormatRawText drops blank and "$$$"
 * lines and reads each remaining line as tag$English$Greek, collecting the pairs in tempEnglish
 * and tempGreek. When CheckIfChangeInIndex finds that a tag's lesson letter differs from
 * Lessonindex, SaveList writes the collected pairs and advances the shared Lessonindex and
 * UnitIndex counters. A final SaveList call after the loop writes the last group.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class WordListBreaker : MonoBehaviour
{
    public List<string> allLinesCleared = new List<string>();
    public TextAsset RawText;
    [SerializeField] string AllText;
    [SerializeField] public string[] AllLines;
    public List<string> tempEnglish = new List<string>();
    public List<string> tempGreek = new List<string>();

    int Lessonindex = 0;
    int UnitIndex = 1;
    void Start()
    {
        FormatRawText();
    }
    public void FormatRawText()
    {
        allLinesCleared.Clear();

        AllText = RawText.text;
        // Any line-break style splits the text; the empty entries this can leave are removed by
        // the filter below.
        AllLines = Regex.Split(AllText, "\n|\r|\r\n");
        for (int i = 0; i < AllLines.Length; i++)
        {
            if (AllLines[i] != string.Empty && AllLines[i] != "$$$")
            {
                allLinesCleared.Add(AllLines[i]);
            }
        }
        

        // The counters restart at unit 1, lesson 0, so repeated calls overwrite the same file
        // names.
        Lessonindex = 0;
        UnitIndex = 1;
        for (int i = 0; i < allLinesCleared.Count; i++)
        {
            if (allLinesCleared[i] != "$$$")
            {
                // Each kept line needs at least three '$'-separated fields; a line with an empty
                // tag is skipped and its words are not kept.
                string[] words = allLinesCleared[i].Split('$');
                if (words[0].Length > 0)
                {
                    // Example: with Lessonindex at 1, a tag containing "B" maps to 2, so the
                    // lesson-1 words are written to U1L1.csv and the lists start over.
                    if (CheckIfChangeInIndex(words[0]))
                    {
                        print("saving");
                        SaveList();
                        tempEnglish.Clear();
                        tempGreek.Clear();
                    }
                    print(allLinesCleared[i]);
                    tempEnglish.Add(words[1]);
                    tempGreek.Add(words[2]);
                }
                
            }

        }
        SaveList();

    }
    void SaveList()
    {
        // The file name uses the counters before they advance, so unit 2, lesson 3 gives U2L3.csv;
        // each pair is written back joined by '$'.
        string s = "U" + UnitIndex.ToString() + "L" + Lessonindex.ToString();

        StreamWriter fileDest = new StreamWriter("Assets/TextFiles/WordLists/" + s + ".csv");
        for (int i = 0; i < tempEnglish.Count; i++)
        {
            fileDest.WriteLine(tempEnglish[i] + "$" + tempGreek[i]);
        }
        fileDest.Close();
        // Each unit has five lessons, 0 to 4, so saving lesson 4 wraps to lesson 0 of the next
        // unit.
        Lessonindex++;
        if (Lessonindex == 5)
        {
            Lessonindex = 0;
            UnitIndex++;
        }

    }

    bool CheckIfChangeInIndex(string tag)// checks if it is time to save the list
    {
        // Later checks override earlier ones, so a tag containing both "A" and "C" maps to 3. D
        // and R both map to 4, and a tag with none of these letters maps to 0.
        int tagLesson = 0;
        if (tag.Contains("A"))
        {
            tagLesson = 1;
        }
        if (tag.Contains("B"))
        {
            tagLesson = 2;
        }
        if (tag.Contains("C"))
        {
            tagLesson = 3;
        }
        if (tag.Contains("D"))
        {
            tagLesson = 4;
        }
        if (tag.Contains("R"))
        {
            tagLesson = 4;
        }
        if (tagLesson != Lessonindex)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
