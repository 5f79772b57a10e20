using System.Linq;
using Coffee.UIEffects;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J13_StoryKaraoke
{
    [Fact]
    public void PlayAllNarratesEachFrameSlidesOnPausesResumesAndArrowsMoveAFrame()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Story.unity", Media.BuildStoryKaraokePage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var logic = Object.FindFirstObjectByType<StoryKaraokeLogic>();
        var strip = logic.sceneFrameMovement;
        var frames = strip.filmFrameDetails;
        var source = logic.GetComponent<AudioSource>();
        string Text(int f) => frames[f].SpeachBubbles[0].GetComponentInChildren<TMP_Text>().text;
        float Sepia(int f) => frames[f].Images[0].GetComponent<UIEffect>().effectFactor;
        var play = Scenes.UIObjects.buttons[(int)UIButton.PlayPause];
        var next = Object.FindObjectsByType<RectTransform>(FindObjectsSortMode.None).First(t => t.name == "NextArrow").gameObject;

        Host.Click(play);
        Host.RunSeconds(1f);
        Assert.Equal("Frame0", source.clip.name);
        Assert.Equal("<color=red>Hello</color> there", Text(0));
        Assert.Equal(1f, Sepia(1));

        // the clip ends, the strip slides to frame 1 and narrates it
        Host.RunSeconds(4f);
        Assert.Equal(1, strip.position);
        Assert.Equal(-1000f, strip.transform.localPosition.x, 1f);
        Assert.Equal("Frame1", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.Equal("Hello there", Text(0));
        Assert.Equal(1f, Sepia(0), 2);
        Assert.Equal(0f, Sepia(1), 2);

        Host.Click(play);  // pause
        float at = logic.pausedTime;
        string lit = Text(1);
        Host.RunSeconds(1f);
        Assert.False(source.isPlaying);
        Assert.Equal(lit, Text(1));
        Host.Click(play);  // resume on the same frame, where it was
        Host.RunSeconds(0.1f);
        Assert.Equal("Frame1", source.clip.name);
        Assert.InRange(source.time, at, at + 0.1f);

        // an arrow during play-all moves on and play-all goes on from that frame
        Host.Click(Host.ScreenPointOf(next));
        Host.Frame();
        Assert.Equal(2, strip.position);
        Assert.False(source.isPlaying);
        Host.RunSeconds(2.5f);
        Assert.Equal("Frame2", source.clip.name);
        Assert.True(source.isPlaying);

        // after the last frame the story goes back to the start and the controls to idle
        Host.RunSeconds(5f);
        Assert.Equal(0, strip.position);
        Assert.False(play.GetComponent<MyUIPlayPauseButton>().isToggled);
        Assert.True(frames[0].SinglePlayButton.gameObject.activeSelf);

        // without play-all an arrow only moves the frame and shows its play button
        Host.Click(Host.ScreenPointOf(next));
        Host.RunSeconds(1.6f);
        Assert.Equal(1, strip.position);
        Assert.False(source.isPlaying);
        Assert.True(frames[1].SinglePlayButton.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
