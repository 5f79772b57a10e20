/*
 * Checks that each write button opens and closes only its own answer, and turns orange when open
 * and blue when closed. ShowAll opens all answers and blocks the buttons. A second ShowAll keeps
 * only the answer the learner had opened.
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Exercises2;

public class J22_Write
{
    [Fact]
    public void ButtonsRevealAnswersAndShowAllKeepsTheOnesTheLearnerOpened()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("Write", m => Write(m, "I am", "You are", "He is"));
        Assert.True(Enter(page));
        var c = Object.FindFirstObjectByType<WriteComponent>();
        var buttons = c.GetComponentsInChildren<WriteButton>();
        Assert.False(IsOn(UIButton.Check));

        Tap(buttons[1]);
        Assert.True(c.Answers[1].activeSelf);
        Assert.False(c.Answers[0].activeSelf);
        Assert.Equal("Orange", Tex(buttons[1]));
        Tap(buttons[2]); Tap(buttons[2]);  // opened and closed again
        Assert.False(c.Answers[2].activeSelf);
        Assert.Equal("Blue", Tex(buttons[2]));

        Press(UIButton.ShowAll);
        Assert.All(c.Answers, a => Assert.True(a.activeSelf));
        Assert.Equal("Orange", Tex(buttons[0]));
        Tap(buttons[0]);  // blocked while all are shown
        Assert.False(buttons[0].isSelected);

        Press(UIButton.ShowAll);
        // Only answer 1 stays active, because the learner opened it before ShowAll. Answer 2 was
        // opened and closed again.
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(c.Answers, a => a.activeSelf));
        Assert.Equal("Blue", Tex(buttons[0]));
        Assert.Equal("Orange", Tex(buttons[1]));
        Assert.Empty(Host.Exceptions);
    }
}
