/*
 * Runs one oral-summary page and then three other kinds of page through the engine host, checking
 * state after each tap, button press or stretch of simulated time. The oral page is built first,
 * and its section buttons, ordered by ID, share one audio source. The test then moves to the
 * sub-menu, special and answer pages through the game master. Each load waits on
 * SceneDetails.loadingPageComplete before any assertion.
 */
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Exercises2;

public class J25_OralSummaryAndOtherPages
{
    /// <summary>
    /// This is the colour a section's Image takes while it plays. A stopped or finished section
    /// goes back to Color.blue, and the comparison is exact.
    /// </summary>
    static readonly Color Orange = new Color(224 / 255f, 111 / 255f, 8 / 255f);

    [Fact]
    public void SectionsPlayBetweenTheirMarkersAnswersShowAndPageKindsSetTheBar()
    {
        Scenes.RegisterBuildList();
        int oral = RegisterPage("Oral summary", m => OralSummary(m, 3f, new[] { 0f, 1f, 2f, 3f }, 2));
        int subMenu = RegisterPage("Lessons", m => m.gameObject.AddComponent<SubMenuLogic>(), isTask: false);
        int special = RegisterPage("Special", m => m.gameObject.AddComponent<SpecialCaseLogic>());
        int[] answerPages = { RegisterPage("Sample answers", SampleAnswers<SampleAnswersLogic>), RegisterPage("Game", SampleAnswers<GameLogic>) };
        Assert.True(Enter(oral));
        var logic = Object.FindFirstObjectByType<OralSummaryLogic>();
        var sections = Object.FindObjectsByType<ButtonPlaySection>(FindObjectsSortMode.InstanceID);
        // Instance-ID order need not follow section order, so sorting by ID makes sections[1] the
        // section whose playback starts at about one second.
        System.Array.Sort(sections, (a, b) => a.ID.CompareTo(b.ID));
        var audio = logic.audioSource;

        Tap(sections[1]);
        Assert.True(audio.isPlaying);
        Assert.InRange(audio.time, 1f, 1.1f);
        Assert.Equal(Orange, sections[1].GetComponent<Image>().color);
        // Running 1.1 seconds carries playback past the next marker, where the section stops on
        // its own.
        Host.RunSeconds(1.1f);
        Assert.False(audio.isPlaying);  // stopped at the next marker
        Assert.Equal(Color.blue, sections[1].GetComponent<Image>().color);
        Tap(sections[2]);  // the last section ends with the track
        Host.RunSeconds(1.1f);
        Assert.False(audio.isPlaying);
        Assert.Equal(Color.blue, sections[2].GetComponent<Image>().color);

        Tap(sections[0]);
        Host.RunSeconds(0.2f);
        Tap(sections[1]);  // another section: switches to it
        Assert.True(audio.isPlaying);
        Assert.InRange(audio.time, 1f, 1.1f);
        Assert.Equal(Color.blue, sections[0].GetComponent<Image>().color);
        Tap(sections[1]);  // the playing one: stops
        Assert.False(audio.isPlaying);

        Press(UIButton.ShowAll);
        Assert.All(logic.entries, e => Assert.True(e.activeSelf));
        Press(UIButton.ShowAll);
        Assert.All(logic.entries, e => Assert.False(e.activeSelf));

        var gm = Scenes.UIObjects.gameMaster;
        gm.LoadSceneById(subMenu);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Assert.Equal(subMenu, SceneDetails.lessonBuildIndex);  // where a lesson's "up" returns to

        gm.LoadSceneById(special);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Assert.True(IsOn(UIButton.GoUp));
        Host.RunSeconds(0.5f);
        Assert.False(IsOn(UIButton.GoUp));

        foreach (int page in answerPages)  // a sample answer pauses the main track
        {
            gm.LoadSceneById(page);
            Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
            // This starts the main track so the sample-answer tap has something to pause. The
            // slider blocker must then be active.
            Press(UIButton.PlayPause);
            Tap(Object.FindFirstObjectByType<SAButton>());
            Assert.Equal("Answer", SceneDetails.soundManager.audioSource.clip.name);
            Assert.True(gm.avController.audioProgressBar.audioSliderBlocker.activeSelf);
        }
        Assert.Empty(Host.Exceptions);
    }
}
