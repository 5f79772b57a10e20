/*
 * Plays the grammar quiz by answering the question on screen either right or wrong. The first test
 * checks the coins won, the lives lost, the delay bar skip and the end screen. The second loads a
 * fourteen-question file with three answers per question and a trailing line with no answers, and
 * plays it to the end.
 */
using System;
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J43_GrammarQuiz
{
    static GameObject Find(string name) => UnityEngine.Object.FindObjectsByType<RectTransform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;

    /// <summary>
    /// Finds the shown question by its text and clicks the button of a matching (right) or
    /// non-matching (wrong) answer.
    /// </summary>
    static void Answer(QuizGrammarGame quiz, bool right)
    {
        int q = Array.IndexOf(quiz.questions, quiz.theQuestion.text);
        string correct = quiz.AllQuestionAnswers[q][quiz.correctIndex[q]];
        Host.Click(quiz.AnswerText.First(t => (t.text == correct) == right).transform.parent.parent.gameObject);
    }

    [Fact]
    public void RightAnswersEarnCoinsAWrongOneCostsALife()
    {
        Assert.True(Games1.Open("Grammar quiz", Games1.BuildGrammarQuiz));
        var quiz = UnityEngine.Object.FindFirstObjectByType<QuizGrammarGame>();
        Host.Click(Find("StartQuiz"));
        Assert.True(Host.RunUntil(() => quiz.QuizComponents.activeSelf, 1f));
        Assert.False(Find("StartingUI").activeSelf);
        string first = quiz.theQuestion.text;
        Answer(quiz, right: true);
        // A right answer brings on a new question within two seconds.
        Assert.True(Host.RunUntil(() => quiz.theQuestion.text != first, 2f));

        Answer(quiz, right: false);
        // A wrong answer hides the first life icon and keeps the second.
        Assert.False(Find("Life0").activeSelf);
        Assert.True(Find("Life1").activeSelf);
        Host.Click(Find("DelayBar+"));                 // a tap on the bar skips the wait
        Host.Frames(2);
        // After the skip, the answer buttons take raycasts again.
        Assert.True(quiz.AnswerText[0].transform.parent.parent.GetComponent<NonDrawingGraphic>().raycastTarget);
        Answer(quiz, right: true);

        Assert.True(Host.RunUntil(() => quiz.endGameMessage.gameObject.activeSelf, 2f));
        // Two right answers and one wrong one end the quiz with 200 coins.
        Assert.Equal("Amazing! You won 200 coins!", quiz.endGameMessage.text);
        Assert.True(quiz.celebrationCanvas.enabled);
        Assert.True(Find("StartingUI").activeSelf);
        // Waits 1.5 s for the score counter to reach its final value.
        Host.RunSeconds(1.5f);
        Assert.Equal(200, quiz.scoreCounter.currentValue);
        Assert.Equal("200", Find("Coins").GetComponent<TMP_Text>().text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AQuizFileWithThreeAnswersManyQuestionsAndAnOddLinePlaysToTheEnd()
    {
        // fourteen questions of three answers, and a stray last line without answers
        string file = string.Concat(Enumerable.Range(1, 14).Select(i => $"Question {i}?\n$a{i}$b{i}$c{i}_2\n")) + "A stray line\n";
        Assert.True(Games1.Open("Grammar quiz", m => { Games1.BuildGrammarQuiz(m); m.GetComponentInChildren<QuizGrammarGame>().quizTextFile = new TextAsset(file); }));
        var quiz = UnityEngine.Object.FindFirstObjectByType<QuizGrammarGame>();
        Host.Click(Find("StartQuiz"));
        Assert.True(Host.RunUntil(() => quiz.QuizComponents.activeSelf, 1f));
        // Three-answer questions leave the fourth answer button hidden.
        Assert.False(Find("Answer3").activeSelf);   // no blank fourth answer
        for (int i = 0; i < 14; i++)
        {
            string question = quiz.theQuestion.text;
            Answer(quiz, right: true);
            // The end message is also accepted, because the last answer shows it instead of a new
            // question.
            Assert.True(Host.RunUntil(() => quiz.theQuestion.text != question || quiz.endGameMessage.gameObject.activeSelf, 2f));
        }
        // Fourteen right answers yield 1300 coins.
        Assert.Equal("Amazing! You won 1300 coins!", quiz.endGameMessage.text);
        Assert.Empty(Host.Exceptions);
    }
}
