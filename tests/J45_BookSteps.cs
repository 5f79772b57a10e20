/*
 * Walks a book story through its step types and checks the screen each one leaves. The steps are
 * an option choice, a keyword check, a decode check (wrong fields turn red, can be shown
 * corrected, and a second press undoes the check) and a tile ordering. A second story is then
 * opened from JSON to check that the narration button plays the clip for the step on screen and
 * that moving on stops it.
 */
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J45_BookSteps
{
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static TMP_InputField Field(string name) => Find(name).GetComponent<TMP_InputField>();
    static string Title() => Find("TitleText").GetComponent<TMP_Text>().text;

    [Fact]
    public void OptionKeywordDecodeAndOrderStepsLeadThroughTheStory()
    {
        Assert.True(Games1.Open("Book steps", Games1.BuildBookSteps));
        Assert.False(Find("MainFrame").activeSelf);
        Host.Click(Find("StartStory"));
        Assert.True(Find("MainFrame").activeSelf);
        Assert.Equal("The locked door", Title());
        Assert.Equal("Look for the key", Find("Option0").GetComponentInChildren<TMP_Text>().text);

        Host.RunSeconds(0.5f);  // the options move apart to their places
        Host.Click(Find("Option0"));
        Assert.Equal("The riddle", Title());
        // The riddle step hides the option buttons.
        Assert.False(Find("Option0").activeSelf);
        // The keyword is typed with a leading space and a capital and is still accepted.
        Host.Type(Field("KeywordField"), " Key");
        Host.Click(Find("CheckKeyword"));
        Assert.True(Host.RunUntil(() => Title() == "The code", 1.5f));
        // The keyword step's component is gone after it succeeds.
        Assert.Null(Object.FindFirstObjectByType<BookStep_FindTheKeyword>());

        Host.Frames(2);
        Host.Type(Field("DecodeField0"), "moon");
        Host.Type(Field("DecodeField1"), "sta");
        Host.Click(Find("CheckCode"));
        // Only the wrong field turns red.
        Assert.Equal(Color.red, Field("DecodeField1").textComponent.color);
        Assert.NotEqual(Color.red, Field("DecodeField0").textComponent.color);
        Assert.True(Find("ShowCorrect").activeSelf);
        Host.Type(Field("DecodeField1"), "x");                     // checked fields are locked
        Host.Click(Find("ShowCorrect"));
        // ShowCorrect fills in the right word.
        Assert.Equal("star", Field("DecodeField1").text);
        Host.Click(Find("CheckCode"));                              // second press undoes the check
        Assert.Equal("sta", Field("DecodeField1").text);
        Assert.False(Find("ShowCorrect").activeSelf);
        // Appending r gives "star", so the next check passes and hides ShowCorrect.
        Host.Type(Field("DecodeField1"), "r");
        Host.Click(Find("CheckCode"));
        Assert.False(Find("ShowCorrect").activeSelf);
        Assert.True(Host.RunUntil(() => Find("ContinueToMap").activeSelf, 2.5f));

        Host.Click(Find("ContinueToMap"));
        Assert.Equal("The map", Title());
        Host.Frames(1);
        Host.Click(Find("Tile0"));
        // Clicking tiles 0 then 2 swaps them; the third click falls during the swap and changes
        // nothing, which gives the order 2, 1, 0.
        Host.Click(Find("Tile2"));
        Host.Click(Find("Tile0"));                                  // clicked again while they swap
        Assert.True(Host.RunUntil(() => Find("MapContinue").activeSelf, 2f));
        Assert.Equal(new[] { 2, 1, 0 }, BookSteps_PlaceInCorrectOrder.Instance.actualOrder);
        // Once the order is complete, the tiles stop taking clicks.
        Assert.False(Find("Tile1").GetComponent<NonDrawingGraphic>().raycastTarget);
        Assert.Empty(Host.Exceptions);  // a new start clears them

        // a story read from its JSON file; the narration button reads the step out
        Assert.True(Games1.Open("Book steps", Games1.BuildJsonBookSteps));
        // Narration plays through the sound manager's audio source.
        var voice = SceneDetails.soundManager.audioSource;
        Host.Click(Find("StartStory"));
        Assert.Equal("The gate", Title());
        Host.Click(Find("Narration"));
        Assert.True(voice.isPlaying);
        Assert.Equal("Narration1", voice.clip.name);
        Host.Click(Find("Option0"));
        Assert.Equal("The garden", Title());
        Assert.False(voice.isPlaying);  // the next step stops the narration
        Host.Click(Find("Narration"));
        // The clip follows the step: the second step plays Narration2.
        Assert.Equal("Narration2", voice.clip.name);
        Assert.Empty(Host.Exceptions);
    }
}
