/*
 * Checks the audio player of a lesson page: after the program starts and the Audio page opens,
 * Play/Pause and Stop on the shared control bar drive the sound manager's audio source while the
 * progress bar tracks and seeks it. The asserted ranges imply a main track of about 10 s, e.g. 2 s
 * played gives a bar value near 0.2. The checks run in one order, each starting from the state the
 * last one left: play, seek, pause, resume, stop, play to the end, then stop with the board tools
 * raised.
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J10_ModuleAudio
{
    /// <summary>
    /// Gets a control-bar button by using the UIButton value as an index into the shared buttons
    /// array.
    /// </summary>
    static GameObject Button(UIButton b) => Scenes.UIObjects.buttons[(int)b];

    [Fact]
    public void PlayPauseStopDriveTheMainTrackAndTheBarFollowsAndSeeks()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Audio.unity", Media.BuildAudioPage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var source = SceneDetails.soundManager.audioSource;
        var bar = Scenes.UIObjects.gameMaster.avController.audioProgressBar;
        var play = Button(UIButton.PlayPause).GetComponent<MyUIPlayPauseButton>();
        var stop = Button(UIButton.Stop).GetComponent<MyUIStopButton>();
        Assert.True(play.isActive);
        Assert.False(stop.isActive);
        Assert.Same(source, bar.moduleAudioSource);

        Host.Click(play.gameObject);
        Host.RunSeconds(2f);
        Assert.True(source.isPlaying);
        Assert.Equal("MainTrack", source.clip.name);
        Assert.InRange(bar.slider.value, 0.18f, 0.22f);
        Assert.True(stop.isActive && play.isToggled);

        // a press at three quarters of the bar seeks the track there
        var r = (RectTransform)bar.slider.transform;
        // With the track about 10 s long, a press at three quarters of the bar should seek to
        // about 7.5 s, hence the range below.
        Host.Click(Host.ScreenPointOf(bar.slider.gameObject) + new Vector2(r.rect.width / 4, 0));
        Host.Frame();
        Assert.InRange(source.time, 7.4f, 7.7f);

        Host.Click(play.gameObject);  // pause
        float at = source.time;
        Host.RunSeconds(1f);
        Assert.False(source.isPlaying);
        // Exact equality, because a paused source must not move at all.
        Assert.Equal(at, source.time);
        Assert.True(bar.audioSliderBlocker.activeSelf);

        Host.Click(play.gameObject);  // resume where it was
        Host.RunSeconds(1f);
        Assert.InRange(source.time, at + 0.9f, at + 1.1f);

        Host.Click(stop.gameObject);
        Host.Frame();
        Assert.False(source.isPlaying);
        Assert.Equal(0f, source.time);
        Assert.Equal(0f, bar.slider.value);
        Assert.False(stop.isActive || play.isToggled);

        // played to its end, the controls go back as if Stop was pressed
        Host.Click(play.gameObject);
        // Starting from 0 s, 10.5 s runs past the end of the roughly 10 s track.
        Host.RunSeconds(10.5f);
        Assert.False(source.isPlaying);
        Assert.False(stop.isActive || play.isToggled);
        Assert.Equal(0f, bar.slider.value);

        // with the board's tools up (the bar rises over them) and their zoom panel open, all of Stop is pressed
        Host.Click(Whiteboard.Objects.toggleTools);
        Host.Click(Whiteboard.Objects["Zoom"]);
        Host.Click(play.gameObject);
        Host.RunSeconds(1f);
        // The press lands 30 px to the right of Stop's own screen point.
        Host.Click(Host.ScreenPointOf(stop.gameObject) + new Vector2(30, 0));
        Assert.False(source.isPlaying || stop.isActive);
        Assert.Empty(Host.Exceptions);
    }
}
