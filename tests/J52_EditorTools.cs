/*
 * Tests editor tool components by building each one in the host with its fields set as in the
 * inspector, running one frame so Start fires, then checking the files or data it produced. The
 * tools use relative paths, so the test creates the asset folders under a project directory and
 * makes it the working directory. The old directory is restored in finally. At the end, the test
 * requires that the host recorded no exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J52_EditorTools
{
    /// <summary>A tool component set up in the inspector and run as the editor runs it (Start on the first frame).</summary>
    static T Tool<T>(Action<T> set) where T : Component
    {
        T tool = null;
        // The setter runs inside Build, so the fields are in place before Start reads them on the
        // first frame.
        Host.Build(() => { tool = new GameObject(typeof(T).Name).AddComponent<T>(); set(tool); });
        Host.Frame();
        return tool;
    }

    [Fact]
    public void EachToolReadsItsInputAndWritesItsFile()
    {
        Host.Reset();
        string dir = Path.Combine(Application.persistentDataPath, "project"), cwd = Directory.GetCurrentDirectory();
        Directory.CreateDirectory(Path.Combine(dir, "Assets/Videos/Captions"));
        Directory.CreateDirectory(Path.Combine(dir, "Assets/TextFiles/WordLists"));
        Directory.SetCurrentDirectory(dir);  // the tools write under the project folder
        try
        {
            Tool<ConvertTxtToBinary>(t => t.txtFile = new TextAsset("one\r\ntwo\nthree"));
            // The expected bytes are the text in UTF-16 little-endian, with its mixed line endings
            // unchanged.
            Assert.Equal(Encoding.Unicode.GetBytes("one\r\ntwo\nthree"), File.ReadAllBytes("Abba.bin"));

            var captions = Tool<ConvertYoutubeCaptions>(t => t.TxTFileToConvert = new TextAsset("0:01\nHello there\n\n0:05\nBye\n0:09") { name = "Video1" });
            captions.ConvertUtubeCaptions();
            // Each time line is joined to the text line after it with '#', and the blank line is
            // skipped. The trailing "0:09" has no text, so it writes nothing.
            Assert.Equal(new[] { "0:01#Hello there", "0:05#Bye" }, File.ReadAllLines("Assets/Videos/Captions/Video1.txt"));

            var excel = Tool<ImportExcelData>(t => t.xlfile = new TextAsset("Text;Time\napple;1,2345\npear;7\n"));
            // The header row is dropped. "1,2345" is cut to two decimals with a comma, "1,23", and
            // "7" stays as it is. Timeline_1 is empty because there is only one time column.
            Assert.Equal(new[] { "apple|1,23|", "pear|7|" }, excel.DataEntries.Select(e => e.EnglishText + "|" + e.Timeline_0 + "|" + e.Timeline_1));
            excel = Tool<ImportExcelData>(t => t.xlfile = new TextAsset("Text;Time\nplum;125\n"));  // a whole number keeps all its digits
            Assert.Equal("125", excel.DataEntries[0].Timeline_0);

            Tool<WordListBreaker>(t => t.RawText = new TextAsset("S$hello$γεια\r\n$$$\nA$cat$γάτα\nA$dog$σκύλος\nB$red$κόκκινο\nC$one$ένα\nR$two$δύο\nS$sun$ήλιος\n"));
            // Each row's leading code picks the lesson: S gives L0, both A rows share L1, B gives
            // L2 and R gives L4. The "$$$" row appears in none of the checked files.
            Assert.Equal(new[] { "hello$γεια" }, File.ReadAllLines("Assets/TextFiles/WordLists/U1L0.csv"));
            Assert.Equal(new[] { "cat$γάτα", "dog$σκύλος" }, File.ReadAllLines("Assets/TextFiles/WordLists/U1L1.csv"));
            Assert.Equal(new[] { "red$κόκκινο" }, File.ReadAllLines("Assets/TextFiles/WordLists/U1L2.csv"));
            Assert.Equal(new[] { "two$δύο" }, File.ReadAllLines("Assets/TextFiles/WordLists/U1L4.csv"));
            // After five lessons, the second S row starts unit 2 at lesson 0.
            Assert.Equal(new[] { "sun$ήλιος" }, File.ReadAllLines("Assets/TextFiles/WordLists/U2L0.csv"));  // five lessons a unit

            string sounds = Path.Combine(dir, "Sounds") + "/";
            Directory.CreateDirectory(sounds);
            string[] verbs = { "be", "was", "been", "go", "went" };
            foreach (var v in verbs) File.WriteAllText(sounds + v + ".mp3", v);
            var sort = Tool<SortIrregularVerbs>(t => { t.soundFolderPath = sounds; t.audioclips = verbs.Select(v => AudioClip.Create(v, 10, 1, 44100, false)).ToList(); });
            sort.Execute();
            // Clips are grouped in threes, so be/was/been go to folder 0 and go/went go to folder
            // 1, numbered from 01 within each group.
            Assert.Equal("been", File.ReadAllText(sounds + "0/Audio 03.mp3"));
            Assert.Equal("went", File.ReadAllText(sounds + "1/Audio 02.mp3"));
            // Every sound file is moved out of the root folder.
            Assert.Empty(Directory.GetFiles(sounds));

            var image = new Texture2D(3, 2);
            var pixels = new[] { Color.red, Color.red, Color.blue, new Color(0.25f, 0.5f, 0.125f), Color.white, Color.white };
            image.SetPixels(pixels);
            Tool<ImageToText>(t => t.inputImage = image);
            // The first line is width,height. Each later line is a colour to five decimals plus
            // "-" and the count of equal neighbouring pixels, so the two reds become one entry
            // with count 2.
            Assert.Equal(new[] { "3,2", "1.00000,0.00000,0.00000-2", "0.00000,0.00000,1.00000-1", "0.25000,0.50000,0.12500-1", "1.00000,1.00000,1.00000-2" },
                File.ReadAllLines("Assets/image_data_compressed_precise.txt"));
            var back = Tool<TextToImage>(t => { t.filePath = "Assets/image_data_compressed_precise.txt"; t.rawImage = new GameObject("Raw", typeof(RectTransform)).AddComponent<RawImage>(); });
            var rebuilt = (Texture2D)back.rawImage.texture;
            // Reading that text back rebuilds every pixel in its original order.
            Assert.Equal(pixels, rebuilt.GetPixels());
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.Empty(Host.Exceptions);
    }
}
