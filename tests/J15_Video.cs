using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J15_Video
{
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static void Tap(string name) => Host.Click(Host.ScreenPointOf(Find(name)));

    [Fact]
    public void AChosenVideoLoadsPlaysInSyncWithCaptionsSeeksPausesEndsAndSwitches()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Videos.unity", Media.BuildVideoPage);
        int audioPage = Host.RegisterScene(Scenes.LessonFolder + "Audio.unity", Media.BuildAudioPage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var v = Media.Video;
        var player = v.videoPlayer;
        var play = Scenes.UIObjects.buttons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>();
        var stop = Scenes.UIObjects.buttons[(int)UIButton.Stop].GetComponent<MyUIStopButton>();

        Tap("Entry0");
        Assert.Equal(VisibleWindows.Video, VisibleWindowModel_static.VisibleWindow);
        Assert.True(Host.RunUntil(() => player.isPlaying, 2f));
        Assert.Equal("Video0", player.clip.name);
        Assert.Equal("Audio0", v.audioSource.clip.name);
        Assert.False(SceneDetails.GameCanvas.enabled);
        Host.RunSeconds(6f);
        Assert.Equal("Today: verbs", v.captions.text);
        Assert.Equal("0", v.displayMinutes.text);
        Assert.Equal("06", v.displaySeconds.text);
        Assert.Equal(player.time, v.audioSource.time, 0.05);
        Assert.True(play.isToggled && stop.isActive);
        Host.Click(Whiteboard.Objects.toggleTools);  // the tools shown with the video open: the video screen is fitted again
        Assert.Equal(1f, Scenes.UIObjects.gameMaster.GetComponent<WhiteBoardToolBarController>().WhiteboardCanvasGroup.alpha);
        Assert.Empty(Host.Exceptions);

        Host.Click(play.gameObject);  // pause
        double at = player.time;
        Host.RunSeconds(1f);
        Assert.Equal(at, player.time);
        Assert.False(v.audioSource.isPlaying);
        Host.Click(play.gameObject);  // resume from the slider's place
        Host.RunSeconds(0.5f);
        Assert.InRange(player.time, at + 0.2, at + 0.55);

        // dragging the slider to 80% seeks video and audio to 64 s
        var slider = (RectTransform)v.slider.transform;
        Host.Drag(v.slider.handleRect.gameObject, Host.ScreenPointOf(slider.gameObject) + new Vector2(slider.rect.width * 0.3f, 0));
        Host.RunSeconds(0.5f);
        Assert.Equal(64.5, player.time, 0.1);
        Assert.Equal(64.5f, v.audioSource.time, 0.1f);
        Assert.Equal(player.time, v.audioSource.time, 0.05);
        Assert.Equal("Irregular verbs", v.captions.text);
        Assert.Equal("1", v.displayMinutes.text);
        Assert.Equal("04", v.displaySeconds.text);

        // speed 2 keeps the pitch through the mixer; button 2, normal speed, plays without it
        Tap("Speed4");
        Assert.Equal((2f, 2f), (player.playbackSpeed, v.audioSource.pitch));
        Assert.Equal("Speed: 2", v.displaySpeed.text);
        Assert.Equal(v.masterGroup, v.audioSource.outputAudioMixerGroup);
        Assert.True(v.audioMixer.GetFloat("pitchBend", out float bend) && Mathf.Approximately(bend, 0.5f));
        Tap("Speed2");
        Assert.Equal((1f, 1f), (player.playbackSpeed, v.audioSource.pitch));
        Assert.Equal("Speed: Normal", v.displaySpeed.text);
        Assert.Null(v.audioSource.outputAudioMixerGroup);
        Tap("Speed4");

        // the final caption line (empty) replaces "Goodbye" once its time, 79 s, is passed
        Assert.True(Host.RunUntil(() => player.time >= 79.5, 10f));
        Assert.Equal("", v.captions.text);

        // at the end everything is set back as by Stop
        Host.RunSeconds(11f);
        Assert.False(player.isPlaying);
        Assert.Equal(0f, v.slider.value);
        Assert.Equal("", v.captions.text);
        Assert.Equal("00", v.displaySeconds.text);
        Assert.False(play.isToggled || stop.isActive);

        // the alternative video (without captions) replaces it and plays
        Tap("AlternativeVideoButton");
        Assert.True(Host.RunUntil(() => player.isPlaying, 2f));
        Assert.Equal("VideoAlt", player.clip.name);
        Assert.Equal("AudioAlt", v.audioSource.clip.name);
        Assert.Equal("Original Video", Find("AlternativeVideoButton").GetComponentInChildren<TMPro.TMP_Text>().text);
        Host.RunSeconds(1f);
        Assert.Equal("", v.captions.text);

        // the bar's video button, toggled by the entry, closes it and the page is back; the list's second entry opens it again
        var showVideo = Scenes.UIObjects.buttons[(int)UIButton.ShowVideo].GetComponent<MyUIToggle>();
        Assert.True(showVideo.isToggled);
        Host.Click(showVideo.gameObject);
        Assert.Equal(VisibleWindows.Module, VisibleWindowModel_static.VisibleWindow);
        Assert.True(SceneDetails.GameCanvas.enabled);
        Assert.False(player.isPlaying || showVideo.isToggled);
        Tap("Entry1");
        Assert.True(Host.RunUntil(() => player.isPlaying, 2f));
        Assert.Equal("Video1", player.clip.name);
        Host.Click(showVideo.gameObject);

        // a page's listening scripts open in the captions pop-up, sized to the image with a capped scroll area
        Assert.True(Media.Open(audioPage));
        var captions = Scenes.UIObjects.buttons[(int)UIButton.Captions];
        Host.Click(captions);
        Assert.Equal(VisibleWindows.Captions, VisibleWindowModel_static.VisibleWindow);
        Assert.Equal("ListeningScripts", Media.Captions.imageLocation.texture.name);
        Assert.Equal(new Vector2(800, 1007), Media.Captions.Captions_Container.sizeDelta);
        Assert.Equal(-0.3f * 1080, Media.Captions.scrollArea.offsetMax.y, 1f);
        Host.RunSeconds(0.5f);  // the button's flip gives it back to the pointer
        Host.Click(captions);
        Assert.Equal(VisibleWindows.Module, VisibleWindowModel_static.VisibleWindow);
        Assert.Empty(Host.Exceptions);
    }
}
