/*
 * Drives the toolbar classroom timer on a lesson page. First a game's own countdown is shown
 * reaching time-up. Then the timer canvas is opened, set by dragging its minute and second
 * handles, started, paused, resumed and run down to zero. Find searches every RectTransform,
 * inactive ones included, and takes the first with the given name, so the names used here must be
 * unique. Tap clicks at the object's screen point rather than on the object itself.
 */
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J50_ClassroomTimer
{
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static void Tap(GameObject go) => Host.Click(Host.ScreenPointOf(go));
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    [Fact]
    public void SetByDraggingCountsDownPausesAndRingsAtZero()
    {
        Scenes.RegisterBuildList();
        int page = Games2.RegisterPage("SmallGames", Games2.SmallGames);  // its find-the-items game has a countdown
        Assert.True(Games2.StartOn(page));  // the toolbar's timer shows on lesson pages
        var timer = Object.FindFirstObjectByType<Timer>();

        Games2.Press("FindStart");
        Host.RunSeconds(2.1f);
        Assert.True(Games2.Active("FindTimeIsUp"));  // the countdown tells the game its time is up

        Host.Click(Scenes.UIObjects.buttons[(int)UIButton.Timer]);
        Assert.True(timer.GetComponent<Canvas>().enabled);

        Tap(Find("StartButton"));
        Assert.False(timer.isTimerOn);  // locked at 0:00

        var minutes = Find("MinutesDrag");
        Host.Drag(minutes, Host.ScreenPointOf(minutes) + new Vector2(0, 100), 4);
        Assert.Equal("01", Text("Minutes"));
        Tap(Find("StartButton"));
        Assert.Equal("00", Text("Minutes"));  // a minute borrowed: 1:00 goes on to 0:59
        Assert.Equal("59", Text("Seconds"));
        var toolbarTimer = Scenes.UIObjects.buttons[(int)UIButton.Timer];
        Host.RunSeconds(0.5f);
        Host.Click(toolbarTimer);  // the running timer docks in the toolbar
        Host.RunSeconds(1.1f);
        Host.Click(toolbarTimer);  // and comes back, to be set again
        Host.RunSeconds(1.1f);
        Tap(Find("ResetButton"));

        var seconds = Find("SecondsDrag");
        Vector2 from = Host.ScreenPointOf(seconds);
        // A 300-pixel drag in 12 steps is not mapped to an exact count, so the test accepts any
        // value from 2 to 5.
        Host.Drag(seconds, from + new Vector2(0, 300), 12);
        int set = int.Parse(Text("Seconds"));
        Assert.InRange(set, 2, 5);
        Assert.Equal("00", Text("Minutes"));

        Tap(Find("StartButton"));
        Assert.True(timer.isTimerOn);
        Assert.Equal("Pause", Text("StartLabel"));
        Host.RunSeconds(1.1f);
        // Starting shows one second less at once, as with 1:00 going to 0:59, and one tick
        // follows. For example, a setting of 04 shows 03 on Start and 02 after 1.1 s.
        Assert.Equal((set - 2).ToString("00"), Text("Seconds"));

        Tap(Find("StartButton"));
        Assert.Equal("Continue", Text("StartLabel"));
        Host.RunSeconds(2f);
        Assert.Equal((set - 2).ToString("00"), Text("Seconds"));

        Tap(Find("StartButton"));
        // Only set − 2 seconds remain after the pause, so running for set seconds leaves margin to
        // reach zero and ring.
        Host.RunSeconds(set);
        Assert.False(timer.isTimerOn);
        Assert.Equal("Start", Text("StartLabel"));
        Assert.Equal("00", Text("Seconds"));
        Assert.Contains(Host.PlayedOneShots, p => p.clip.name == "TimeIsUp");
        Assert.Empty(Host.Exceptions);
    }
}
