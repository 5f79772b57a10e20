/*
 * Fills the numbers-to-letters words CAT and DOG by tapping decoder keys. Each key writes into the
 * selected cell and moves the selection on, past the end of a word into the next word. The toolbar
 * Check turns on only once a word is full. The test then runs the wrong-then-right check cycle,
 * and checks that a pair of ShowAll presses leaves the cells as the learner left them.
 */
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;
using static Example.Exercises2;

public class J24_NumbersToLetters
{
    [Fact]
    public void DecoderKeysFillTheSelectedCellsWhichAreChecked()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("Numbers to letters", m => NumbersToLetters(m, "CATDOG", "CAT", "DOG"));
        Assert.True(Enter(page));
        var logic = Object.FindFirstObjectByType<NumbersToLettersLogic>();
        var cat = logic.numbersToLettersComponents[0];
        Component Key(char c) => logic.transform.Find("Decoder/Key" + c);
        // A word reads as its cells' first-child texts joined together, so an empty cell adds
        // nothing: C, A and an empty cell read as CA.
        string Word(NumbersToLettersComponent w) => string.Concat(w.MyCells.ConvertAll(c => c.transform.GetChild(0).GetComponent<TMP_Text>().text));
        Host.RunSeconds(0.3f);
        Assert.True(cat.MyCells[0].isSelected);  // the first cell starts selected

        Tap(Key('C')); Tap(Key('A'));
        Assert.False(IsOn(UIButton.Check));
        Tap(Key('G'));
        Assert.Equal("CAG", Word(cat));
        // The cell at index 3 is the first cell of DOG, because the selection has run past the end
        // of CAT.
        Assert.True(logic.AllCells[3].isSelected);  // moved on to the next word
        Assert.Equal("CheckAvailable", Tex(cat.soloCheckButton));
        Assert.True(IsOn(UIButton.Check));

        Press(UIButton.Check);
        Assert.Equal("Wrong", ResultSound());
        Assert.Equal("CheckWrong", Tex(cat.soloCheckButton));
        Tap(cat.showCorrectButton);
        Assert.Equal("CAT", Word(cat));
        Tap(cat.showCorrectButton);
        Assert.Equal("CAG", Word(cat));
        Press(UIButton.Check);  // uncheck
        Assert.False(cat.showCorrectButton.gameObject.activeSelf);

        // Tapping a filled cell clears it, as the shorter word shows.
        Tap(cat.MyCells[2]);
        Assert.Equal("CA", Word(cat));
        Press(UIButton.ShowAll);
        Assert.Equal("DOG", Word(logic.numbersToLettersComponents[1]));
        Press(UIButton.ShowAll);
        Assert.Equal(("CA", ""), (Word(cat), Word(logic.numbersToLettersComponents[1])));  // a cleared letter stays cleared
        // T goes into the cleared third cell, which makes CAT right for the final check.
        Tap(Key('T'));

        Press(UIButton.Check);
        Assert.Equal("Right", ResultSound());
        Assert.Equal("CheckCorrect", Tex(cat.soloCheckButton));
        Assert.Empty(Host.Exceptions);
    }
}
