/*
 * Plays the supermarket game for two teams. Both teams answer ten questions, and each question
 * moves on only once both have chosen. Each team then picks a recipe, and a single trade of
 * lettuce for biscuits completes Lions' pizza and brings up the celebration. Tap clicks at an
 * object's screen point, while Host.Click targets the object itself.
 */
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J42_DalvoRix
{
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// Hits whatever lies at the object's screen point, as a real tap would.
    /// </summary>
    static void Tap(string name) => Host.Click(Host.ScreenPointOf(Find(name)));

    [Fact]
    public void TeamsCollectIngredientsPickRecipesAndATradeCompletesOne()
    {
        Assert.True(Games1.Open("Supermarket", Games1.BuildDalvoRix));
        Host.Click(Find("StartGame"));
        Host.Frame();
        Host.Click(Find("Avatar Lions"));
        Host.Click(Find("Avatar Sharks"));
        Host.Click(Find("StartTeams"));
        for (int k = 0; k < 10; k++)
        {
            Assert.Equal("Question " + (k + 1), Text("QuestionText"));
            Host.Click(Find("Choice0_0"));                   // Lions take option A, Sharks option B
            Tap("NextQuestion");                             // not yet: Sharks have not chosen
            Host.Click(Find("Choice1_1"));
            Tap("NextQuestion");
        }
        Assert.True(Find("TradePanel").activeSelf);
        Assert.Equal("Lions,", Text("PlayersName"));
        // The tick's texture name shows which ingredients a team holds after the questions.
        Assert.Equal("Ticked", Find("Tick0").GetComponent<RawImage>().texture.name);     // Lions hold salami
        // Lets 3.2 s of play time pass before each recipe tap.
        Host.RunSeconds(3.2f);
        Tap("Pizza");
        Assert.Equal("Sharks,", Text("PlayersName"));
        Host.RunSeconds(3.2f);
        Tap("Salad");
        Assert.True(Find("TradeTables").activeSelf);
        Assert.Equal("biscuits", Text("Want0_0"));
        // Sharks want only one thing, so the second want slot is hidden.
        Assert.False(Find("Want0_1").activeSelf);
        // Uses the two-argument overload to read the Label child of a give button.
        Assert.Equal("lettuce", Text("Label", "Give0_2"));
        Assert.Equal("biscuits", Text("Label", "Give1_7"));

        Host.Click(Find("Give0_2"));                         // Lions give lettuce for the Sharks' biscuits
        Host.Click(Find("Give1_7"));
        // The trade completes Lions' recipe, so the winners list holds only index 0.
        Assert.Equal(new[] { 0 }, Object.FindFirstObjectByType<DalvoRix_Trader>().winners);
        // Once Sharks have the biscuits, rice becomes their first want.
        Assert.Equal("rice", Text("Want1_0"));
        Assert.True(Find("CelebrationPanel").activeSelf);
        Assert.Equal("Well done Lions you gathered the ingredients for the Pizza recipe.", Text("CelebrationMessage"));
        Assert.Equal("Lions", Find("Character").GetComponent<Image>().sprite.name);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// transform.Find looks the child up by name under the parent found by Find.
    /// </summary>
    static string Text(string child, string parent) => Find(parent).transform.Find(child).GetComponent<TMP_Text>().text;
}
