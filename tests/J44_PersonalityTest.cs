/*
 * Answers five personality questions by tapping options, then checks the submit button and the
 * result panel. Submit does nothing until every question has an answer, and tapping a chosen
 * option again clears that answer and hides the panel.
 */
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J44_PersonalityTest
{
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static void Tap(string name) => Host.Click(Host.ScreenPointOf(Find(name)));

    [Fact]
    public void AllAnsweredSubmitShowsTotalAndOutcome()
    {
        Assert.True(Games1.Open("Personality test", Games1.BuildPersonalityTest));
        var panel = Find("AnswerPanel");
        // The picks 3+3+2+1+0 sum to 9, the total the result shows; the loop answers only the
        // first four.
        int[] picks = { 3, 3, 2, 1, 0 };
        for (int q = 0; q < 4; q++) Tap("Option" + q + "_" + picks[q]);
        Tap("Submit");                       // not all answered: the button takes no clicks
        Assert.False(panel.activeSelf);

        Tap("Option4_0");
        Tap("Submit");
        Assert.True(panel.activeSelf);
        // The total and the outcome are joined by Environment.NewLine.
        Assert.Equal("Total points = 9" + System.Environment.NewLine + "Curious", Find("Answer").GetComponent<TMP_Text>().text);

        Tap("Option2_2");                    // the same option again clears that answer
        Assert.False(panel.activeSelf);
        Tap("Submit");
        Assert.False(panel.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
