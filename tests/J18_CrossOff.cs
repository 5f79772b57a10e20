/*
 * Builds a cross-off page whose answers are went and saw, and works its write buttons together
 * with the toolbar ShowAll. One tap on a write button reveals that one answer, and ShowAll reveals
 * every answer. Pressing ShowAll again hides only the answers the learner had not opened.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Exercises1;

public class J18_CrossOff
{
    [Fact]
    public void WriteButtonRevealsOneAnswerShowAllRevealsAllAndReleaseHidesTheUnrevealed()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        Assert.True(LoadPage("CrossOff", () => BuildCrossOffPage("went", "saw")));
        var logic = Object.FindFirstObjectByType<CrossOffLogic>();
        var (first, second) = (logic.CrossOffComponents[0], logic.CrossOffComponents[1]);
        // An answer counts as shown only when both its text and its line have the Granite colour.
        // Hidden parts are clear, as the assertions on the second answer expect.
        bool Shown(CrossOffComponent c) => c.CorrectText.color == c.Granite && c.CrossOffLine.color == c.Granite;

        Tap(first.writeButton);
        Assert.True(Shown(first));
        Assert.False(Shown(second));
        Assert.Equal(Color.clear, second.CorrectText.color);

        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.True(Shown(first) && Shown(second));
        Assert.Equal(second.writeButton.orangePen, second.writeButton.GetComponent<UnityEngine.UI.RawImage>().texture);

        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.True(Shown(first));
        Assert.Equal(Color.clear, second.CorrectText.color);
        Assert.Equal(Color.clear, second.CrossOffLine.color);

        Tap(first.writeButton);
        Assert.False(Shown(first));
        Assert.Empty(Host.Exceptions);
    }
}
