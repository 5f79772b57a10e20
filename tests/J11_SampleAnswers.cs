/*
 * Checks the sample answer buttons of an audio page. With the main track playing, tapping an
 * answer puts that answer's clip on the sound manager's source and shows the slider blocker.
 * Tapping the same answer again stops it, and tapping a different answer starts that one.
 * Afterwards Play goes back to the main track from its start.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J11_SampleAnswers
{
    [Fact]
    public void AnAnswerButtonPausesTheTrackPlaysItsClipAndStopsItOnASecondPress()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Audio.unity", Media.BuildAudioPage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var source = SceneDetails.soundManager.audioSource;
        // Sorted by ID, so answers[0] and answers[1] do not depend on the order in which the
        // objects are found.
        var answers = Object.FindObjectsByType<SAButton>(FindObjectsSortMode.None).OrderBy(b => b.ID).Select(b => b.gameObject).ToArray();
        void Tap(GameObject go) => Host.Click(Host.ScreenPointOf(go));

        var play = Scenes.UIObjects.buttons[(int)UIButton.PlayPause];
        Host.Click(play);
        Host.RunSeconds(1f);
        Tap(answers[1]);
        Host.Frame();
        Assert.Equal("Answer1", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.True(Scenes.UIObjects.gameMaster.avController.audioProgressBar.audioSliderBlocker.activeSelf);

        Tap(answers[1]);  // the same answer again stops it
        Host.Frame();
        Assert.False(source.isPlaying);

        Tap(answers[0]);
        Host.RunSeconds(0.5f);
        Tap(answers[1]);  // another answer takes over
        Host.RunSeconds(0.5f);
        Assert.Equal("Answer1", source.clip.name);
        // Answer1 was tapped 0.5 s ago, so a time near 0.5 shows it started from the beginning.
        Assert.InRange(source.time, 0.4f, 0.6f);
        Host.RunSeconds(3f);
        Assert.False(source.isPlaying);

        // the paused track shows Play; a press goes back to the main track from its start
        Assert.False(play.GetComponent<MyUIPlayPauseButton>().isToggled);
        Host.Click(play);
        Host.Frame();
        Assert.Equal("MainTrack", source.clip.name);
        Assert.InRange(source.time, 0f, 0.1f);
        Assert.Empty(Host.Exceptions);
    }
}
