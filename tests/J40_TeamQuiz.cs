/*
 * Plays a three-team quiz through the UI. The test picks teams on the select panel, where picking
 * one again removes it, and starts the game. It waits for each question to appear, answers for the
 * team whose turn it is and checks the tie result on the celebration screen. Answer finds the
 * on-screen question in the quiz's own arrays, so it works whatever the question order.
 */
using System;
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J40_TeamQuiz
{
    /// <summary>
    /// Includes inactive objects so hidden panels can be found. First throws when no object has the
    /// name, which fails the test.
    /// </summary>
    static GameObject Find(string name) => UnityEngine.Object.FindObjectsByType<RectTransform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    /// <summary>Presses the answer button showing the right (or a wrong) answer to the question on screen.</summary>
    static void Answer(QuizGameMultiplayer quiz, bool right)
    {
        // The question's index comes from matching its text; correctIndex then picks the right
        // answer string out of that question's answers.
        int q = Array.IndexOf(quiz.questions, quiz.theQuestion.text);
        string correct = quiz.AllQuestionAnswers[q][quiz.correctIndex[q]];
        // Takes the first answer whose text equals the correct one when right is true, or differs
        // from it when false. The click goes to the text's grandparent, the answer button.
        var text = quiz.AnswerText.First(t => (t.text == correct) == right);
        Host.Click(text.transform.parent.parent.gameObject);
    }

    [Fact]
    public void TeamsPickedTakeTurnsAndTheTopScoresWin()
    {
        Assert.True(Games1.Open("Team quiz", Games1.BuildTeamQuiz));
        var quiz = UnityEngine.Object.FindFirstObjectByType<QuizGameMultiplayer>();
        Host.Click(Find("StartTeams"));                          // no team yet: start stays off
        Assert.True(Find("SelectPlayersPanel").activeSelf);
        Host.Click(Find("Avatar Lions"));
        Host.Click(Find("Avatar Sharks"));
        Host.Click(Find("Avatar Eagles"));
        Host.Click(Find("Avatar Eagles"));                       // picked again: removed
        Host.Click(Find("Avatar Wolves"));
        Host.Click(Find("StartTeams"));
        Assert.False(Find("SelectPlayersPanel").activeSelf);

        Assert.True(Host.RunUntil(() => Find("TeamName").activeSelf, 3f));
        Assert.Equal("Team Lions", Text("TeamName"));
        // The label shows the next team, Sharks, while Lions play.
        Assert.Equal("Team Sharks :", Text("TeamLabel1"));
        Assert.True(Host.RunUntil(() => quiz.QuizComponents.activeSelf && Text("QuestionIndicator") == "1", 3f));
        Answer(quiz, right: true);
        Assert.Contains(Host.PlayedOneShots, p => p.clip.name == "Correct");

        // After an answer, the indicator moves on and the quiz components show again for the next
        // team.
        Assert.True(Host.RunUntil(() => Text("QuestionIndicator") == "2" && quiz.QuizComponents.activeSelf, 6f));
        Assert.Equal("Team Sharks", Text("TeamName"));
        Answer(quiz, right: false);
        Assert.True(Host.RunUntil(() => Text("QuestionIndicator") == "3" && quiz.QuizComponents.activeSelf, 6f));
        Answer(quiz, right: true);                               // a last right answer ties Wolves with Lions
        Assert.True(Host.RunUntil(() => quiz.celebrationCanvas.activeSelf, 6f));

        // Winners are indices in pick order. With Eagles removed, Lions are 0 and Wolves are 2.
        Assert.Equal(new[] { 0, 2 }, quiz.winners);
        Assert.Equal("It's a tie! Well done teams Lions and Wolves.", Text("VictoryText"));
        Assert.Empty(Host.Exceptions);
    }
}
