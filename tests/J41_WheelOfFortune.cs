/*
 * Plays two teams through three wheel of fortune rounds. Each turn waits for the "SpinIt" cue,
 * spins with a mouse press on the wheel's collider and picks a consonant or a phrase guess. The
 * test checks scores, board tiles and round messages, and ends with the restart that reloads the
 * page. The static spin count ties each Spin call to the next new cue.
 */
using System.Linq;
using EngineHost;
using Example;
using Games.WheelOfFortune;
using TMPro;
using UnityEngine;
using Xunit;

public class J41_WheelOfFortune
{
    static GameObject Find(string name) => Object.FindObjectsByType<Transform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// Counts the SpinIt cues already handled; it is static, so the test resets it to zero.
    /// </summary>
    static int spins;

    /// <summary>Waits for the call to spin, clicks the wheel (a mouse press on its collider) and waits for the team's options.</summary>
    static void Spin()
    {
        // Waits for one more SpinIt one-shot than has been handled so far, so an old cue is not
        // taken as the call for this turn.
        Assert.True(Host.RunUntil(() => Host.PlayedOneShots.Count(p => p.clip.name == "SpinIt") > spins, 12f));
        spins++;
        Host.MoveMouse(Host.ScreenPointOf(Find("Wheel")));
        // Press and release happen in separate frames, so each is seen as its own mouse event.
        Host.MouseButton(0, true); Host.Frame();
        Host.MouseButton(0, false); Host.Frame();
        Assert.True(Host.RunUntil(() => Find("PlayerOptionPanel").activeSelf, 8f));
    }

    [Fact]
    public void SpinsLettersAndGuessesScoreAndTheThirdRoundEndsTheGame()
    {
        spins = 0;
        Host.FrameStep = 1f / 30f;                           // the show runs some 40 s: 30 frames a second will do
        // The finally block restores the 60 fps step even when an assertion in Round throws.
        try { Round(); } finally { Host.FrameStep = 1f / 60f; }
    }

    static void Round()
    {
        Assert.True(Games1.Open("Wheel of fortune", Games1.BuildWheelOfFortune));
        var game = Object.FindFirstObjectByType<Game_WheelOfFortune_Mananger>();
        var board = Object.FindFirstObjectByType<Game_WheelOfFortune_Board>();
        Host.Frame();
        Host.Click(Find("Avatar Lions"));
        Host.Click(Find("Avatar Eagles"));
        Host.Click(Find("StartTeams"));
        Assert.True(Host.RunUntil(() => Find("SelectCategoryPanel").activeSelf, 15f));
        // Eagles, the second pick, sit in player box 1.
        Assert.Equal("Eagles", Find("PlayerBox1").transform.Find("TeamName").GetComponent<TMP_Text>().text);
        Host.Click(Find("CategoryButton0"));
        Assert.Equal("Category:<br>Animals", Text("Category"));

        Spin();                                              // the Lions
        Assert.False(Find("ChooseVowel").activeSelf);        // a vowel costs 250
        // The shown wheel value contains the amount the game just spun.
        Assert.Contains(game.wheelValue.ToString(), Text("WheelValue"));
        Host.Click(Find("ChooseConsonant"));
        Host.Click(Find("Letter Z"));                        // no Z in RED CAT: the Eagles' turn
        // A miss passes the turn to index 1, the Eagles.
        Assert.Equal(1, game.CurrentPlayerIndex);

        Spin();
        int value = game.wheelValue;
        Host.Click(Find("ChooseConsonant"));
        Host.Click(Find("Letter T"));
        // T appears once in RED CAT, so Eagles score the wheel value × 1.
        Assert.Equal(value.ToString(), Text("Score1"));
        // RED CAT fills six tiles and the space takes none. Only the last tile, T, is revealed.
        Assert.Equal(",,,,,T", string.Join(",", board.TilesUsed.Select(t => t.letterTMP.text)));

        Spin();
        Assert.True(Find("ChooseVowel").activeSelf);
        // The guess has padding spaces and mixed case and still matches.
        Guess(" Red cat ");
        // A solved phrase adds 1000 to Eagles' score; Lions stay at 0.
        Assert.Equal(new[] { 0, value + 1000 }, game.PlayerPoint);
        Assert.Equal("REDCAT", string.Concat(board.TilesUsed.Select(t => t.letterTMP.text)));
        Assert.True(Find("PlayerWonPanel").activeSelf);
        Assert.Contains("Eagles Won the Round!", Text("WonMessage"));

        // rounds 2 and 3 open with the Eagles, then the Lions; the third round ends the game
        foreach (var (category, phrase, team) in new[] { ("CategoryButton1", "hot soup", 1), ("CategoryButton2", "blue sky", 0) })
        {
            Host.Click(Find("PlayerWonPanel"));
            Assert.True(Find("SelectCategoryPanel").activeSelf);
            Assert.Equal(team, game.CurrentPlayerIndex);
            Host.Click(Find(category));
            Spin();
            Guess(phrase);
        }
        // The totals are Lions 0 + 1000 and Eagles value + 1000 + 1000.
        Assert.Equal(new[] { 1000, value + 2000 }, game.PlayerPoint);
        Host.Click(Find("PlayerWonPanel"));
        Assert.Contains("Eagles Won the Game!", Text("WonMessage"));
        Assert.True(Find("WinnerParticles").activeSelf && Find("Burst2").activeSelf);
        Host.Click(Find("PlayerWonPanel"));                  // "Click anywhere to restart": the page loads afresh
        // A new manager instance shows that the scene was loaded again.
        Assert.True(Host.RunUntil(() => Object.FindFirstObjectByType<Game_WheelOfFortune_Mananger>() != game && SceneDetails.loadingPageComplete, 5f));
        Assert.True(Find("SelectPlayersPanel").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    static void Guess(string phrase)
    {
        Host.Click(Find("ChoosePhrase"));
        Host.Type(Find("PhraseInput").GetComponent<TMP_InputField>(), phrase);
        Host.Click(Find("GuessPhrase"));
    }
}
