/*
 * Runs the multiple-choice page through its item buttons and the toolbar. The first test picks a
 * wrong option and a right one, then toggles an item's own check and its show-correct view. It
 * checks and unchecks from the toolbar, and relies on the one-answer limit to replace a choice. A
 * second ShowAll puts the learner's selections back. The second test sets maxSelectableButtons to
 * 0 and expects a tap to select all the same.
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Exercises2;

public class J20_MultipleChoice
{
    [Fact]
    public void ChoicesAreCheckedShownAndRestoredThroughTheToolbar()
    {
        Scenes.RegisterBuildList();
        // The assertions treat option 1 of item 0 and option 2 of item 1 as the right answers.
        int page = RegisterPage("Multiple choice", m => MultipleChoice(m, 3, 1, 2));
        Assert.True(Enter(page));
        var items = Object.FindFirstObjectByType<MultipleChoiceLogic>().MultipleChoiceComponents;
        // The toolbar Check stays unavailable until an answer has been chosen.
        Assert.False(IsOn(UIButton.Check));

        Tap(items[0].buttons[0]);  // wrong
        Tap(items[1].buttons[2]);  // right
        Assert.True(IsOn(UIButton.Check));
        Assert.Equal("CheckAvailable", Tex(items[0].soloCheckButton));
        Tap(items[0].soloCheckButton);  // the item's own check
        Assert.Equal("Wrong", ResultSound());
        Assert.Equal("CheckWrong", Tex(items[0].soloCheckButton));
        Tap(items[0].soloCheckButton);  // and off
        Assert.Equal("CheckAvailable", Tex(items[0].soloCheckButton));

        Press(UIButton.Check);
        Assert.Equal("Wrong", ResultSound());
        Assert.Equal("Wrong", Tex(items[0].buttons[0]));
        Assert.Equal("Correct", Tex(items[1].buttons[2]));
        Assert.Equal("CheckWrong", Tex(items[0].soloCheckButton));
        Assert.True(items[0].ShowCorrectButton.activeSelf);
        Tap(items[0].ShowCorrectButton.transform);  // the right option alone
        Assert.Equal("Correct", Tex(items[0].buttons[1]));
        Assert.Equal("Default", Tex(items[0].buttons[0]));
        Tap(items[0].ShowCorrectButton.transform);  // the check again
        Assert.Equal("Wrong", Tex(items[0].buttons[0]));
        // While the item is checked, taps leave the selection alone, so option 0 stays selected.
        Tap(items[0].buttons[1]);  // locked while checked
        Assert.True(items[0].buttons[0].isSelected);

        Press(UIButton.Check);  // uncheck
        Assert.Equal("Selected", Tex(items[0].buttons[0]));
        Tap(items[0].buttons[1]);  // one answer: replaces option 0
        Assert.False(items[0].buttons[0].isSelected);

        Press(UIButton.ShowAll);
        Assert.Equal("Correct", Tex(items[0].buttons[1]));
        Assert.Equal("Default", Tex(items[1].buttons[0]));
        Press(UIButton.ShowAll);
        Assert.Equal("Selected", Tex(items[0].buttons[1]));
        Assert.Equal("Selected", Tex(items[1].buttons[2]));

        Press(UIButton.Check);
        Assert.Equal("Right", ResultSound());
        Assert.True(IsToggled(UIButton.Check));
        Assert.Equal("CheckCorrect", Tex(items[1].soloCheckButton));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WithTheLimitLeftAtItsDefaultAChoiceIsSelected()
    {
        Scenes.RegisterBuildList();
        // The lambda changes the built component before the page is entered, so the limit of 0 is
        // in force from the start.
        int page = RegisterPage("Multiple choice", m => MultipleChoice(m, 3, 1).MultipleChoiceComponents[0].maxSelectableButtons = 0);
        Assert.True(Enter(page));
        var item = Object.FindFirstObjectByType<MultipleChoiceLogic>().MultipleChoiceComponents[0];

        Tap(item.buttons[0]);
        Assert.Equal("Selected", Tex(item.buttons[0]));
        Assert.Empty(Host.Exceptions);
    }
}
