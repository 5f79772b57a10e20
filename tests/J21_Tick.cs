/*
 * Runs the tick page through taps and toolbar presses, reading each box's state from its sprite
 * name. In sentence 0 box 0 is right, and in sentence 1 boxes 1 and 2 are right, as the final
 * Right result shows. A wrong tick is checked, shown against the answer, restored and then
 * replaced by the right one. A pair of ShowAll presses shows the answers, locks the boxes, and
 * then brings back the learner's ticks.
 */
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Exercises2;

public class J21_Tick
{
    static string Sprite(Component box) => box.GetComponent<Image>().sprite.name;

    [Fact]
    public void TicksAreCheckedShownAndRestoredThroughTheToolbar()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("Tick", m => Tick(m, 3, new[] { 0 }, new[] { 1, 2 }));
        Assert.True(Enter(page));
        var items = Object.FindFirstObjectByType<TickLogic>().TickMultipleSentencesComponents;
        var a = items[0].ListOfButtonScr; var b = items[1].ListOfButtonScr;
        Assert.False(IsOn(UIButton.Check));

        Tap(a[1]);  // wrong
        Tap(b[1]); Tap(b[2]);
        Assert.True(IsOn(UIButton.Check));
        Assert.Equal("Selected", Sprite(b[2]));
        Tap(items[0].soloCheckButton);  // the sentence's own check
        Assert.Equal("Wrong", ResultSound());
        Assert.Equal("Wrong", Sprite(a[1]));
        Tap(items[0].ShowCorrectButton);  // the right box alone
        Assert.Equal("Correct", Sprite(a[0]));
        Assert.Equal("Default", Sprite(a[1]));
        Tap(items[0].ShowCorrectButton);  // the check again
        Assert.Equal("Wrong", Sprite(a[1]));
        Tap(items[0].soloCheckButton);  // and off
        // Once the sentence's own check is off, the wrong box shows as plain selected again.
        Assert.Equal("Selected", Sprite(a[1]));

        Press(UIButton.Check);
        Assert.Equal("Wrong", ResultSound());
        Assert.Equal("Wrong", Sprite(a[1]));
        Assert.Equal("Correct", Sprite(b[1]));
        Assert.Equal("CheckWrong", Tex(items[0].soloCheckButton));
        Assert.Equal("CheckCorrect", Tex(items[1].soloCheckButton));
        Assert.True(items[0].ShowCorrectButton.gameObject.activeSelf);

        Press(UIButton.Check);  // uncheck
        Assert.Equal("Selected", Sprite(a[1]));
        Tap(a[0]);  // one right box: replaces box 1
        Assert.Equal(new[] { true, false, false }, items[0].isButtonSelected);
        Assert.Equal("Default", Sprite(a[1]));

        Press(UIButton.ShowAll);
        Assert.Equal("Correct", Sprite(a[0]));
        // A box shown by ShowAll stops taking raycasts, so it can't be ticked while the answers
        // are shown.
        Assert.False(a[0].GetComponent<Image>().raycastTarget);
        Press(UIButton.ShowAll);
        Assert.Equal("Selected", Sprite(a[0]));
        Assert.Equal("Default", Sprite(a[2]));

        Press(UIButton.Check);
        Assert.Equal("Right", ResultSound());
        Assert.Equal("Correct", Sprite(b[2]));
        Assert.Empty(Host.Exceptions);
    }
}
