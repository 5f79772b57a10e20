/*
 * Presses Print on a board page and checks that the screen is captured to LastPrintScreen.png and
 * handed to the shell's print verb exactly once.
 */
using System.IO;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J32_Print
{
    [Fact]
    public void PrintCapturesTheScreenThenHandsTheFileToThePrintVerb()
    {
        var b = J27_Drawing.OpenBoardPage();
        string file = Application.persistentDataPath + "/LastPrintScreen.png";
        // This text is not an image, so LoadImage succeeding below shows the capture replaced the
        // file.
        File.WriteAllText(file, "an older capture");

        Host.Click(b["Print"]);
        Assert.True(Host.RunUntil(() => Host.StartedProcesses.Count > 0, 2f));
        var capture = new Texture2D(2, 2);
        Assert.True(capture.LoadImage(File.ReadAllBytes(file)));
        Assert.Equal((Screen.width, Screen.height), (capture.width, capture.height));
        // The single started process asserted below shows this press started no second job.
        Host.Click(b["Print"]);   // selected, it takes no press: nor does what lies behind it
        Host.Frames(3);
        var job = Assert.Single(Host.StartedProcesses);
        Assert.Equal(("print", file, true), (job.Verb, job.FileName, job.UseShellExecute));
        Assert.Empty(Host.Exceptions);
    }
}
