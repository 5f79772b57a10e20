/*
 * Sets up a 3 by 4 letter grid with CAT across the top row and COW down the first column. Words
 * are picked by tapping their two end tiles. Tiles are numbered row by row, so tile 0 is C, tile 2
 * is T and tile 8 is W. The test checks that a non-word counts nothing, that a word found twice
 * counts once, and the check, show-correct and ShowAll cycles. It ends with the grid locked.
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Exercises2;

public class J23_SnakeSearch
{
    [Fact]
    public void WordsFoundAcrossAndDownAreCountedOnceAndChecked()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("Snake search", m => SnakeSearch(m, new[] { "CATQ", "OZDZ", "WZGZ" }, "CAT", "COW"));
        Assert.True(Enter(page));
        var c = Object.FindFirstObjectByType<SnakeSearchComponent>();
        // Tiles are the children of the grid's first child, at index row * 4 + column, so Tile(10)
        // is the G in the third row.
        Component Tile(int i) => c.transform.GetChild(0).GetChild(i);

        Tap(Tile(2)); Tap(Tile(10));  // "TDG": no word
        Assert.Equal(0, c.revealedWords);
        Assert.False(IsOn(UIButton.Check));
        Tap(Tile(0)); Tap(Tile(2));  // CAT
        Assert.True(c.highlightImages[0].activeSelf);
        Assert.True(IsOn(UIButton.Check));
        Assert.Equal("CheckAvailable", Tex(c.checkButton));
        Tap(Tile(2)); Tap(Tile(0));  // CAT again, from the other end
        Assert.Equal(1, c.revealedWords);

        Press(UIButton.Check);
        // The check is wrong because COW has not been found yet.
        Assert.Equal("Wrong", ResultSound());
        Assert.Equal("CheckWrong", Tex(c.checkButton));
        Assert.True(c.showCorrectButton.gameObject.activeSelf);
        Tap(c.showCorrectButton);  // the hidden words shown
        Assert.True(c.highlightImages[1].activeSelf);
        Tap(c.showCorrectButton);
        Assert.False(c.highlightImages[1].activeSelf);

        Press(UIButton.Check);  // uncheck
        Press(UIButton.ShowAll);
        Assert.True(c.highlightImages[1].activeSelf);
        Press(UIButton.ShowAll);
        Assert.False(c.highlightImages[1].activeSelf);
        Assert.True(c.highlightImages[0].activeSelf);

        Tap(Tile(8)); Tap(Tile(0));  // COW, down the first column
        Assert.True(c.highlightImages[1].activeSelf);
        // Tile 5 is a Z that belongs to no word; it stops taking raycasts as soon as every word is
        // found.
        Assert.False(Tile(5).GetComponent<UnityEngine.UI.RawImage>().raycastTarget);  // all found: grid locked
        Press(UIButton.Check);
        Assert.Equal("Right", ResultSound());
        Assert.Equal("CheckCorrect", Tex(c.checkButton));
        Assert.Empty(Host.Exceptions);
    }
}
