/*
 * Opens the Speakers lesson page and checks each kind of sound button on it. Hover and click
 * effects play in their own slots on the shared effects source. The speaker button plays its word
 * on that same source and stays orange until the source falls silent. The solo speaker has its own
 * source and gives the menu music back when it is stopped. The picture sound swaps its child icon
 * between stop and play, and there are also a one-shot button and an own-clip button. Every object
 * is reached by name through Find, and Tap clicks its screen point instead of calling the
 * component.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J14_Speakers
{
    /// <summary>
    /// First throws InvalidOperationException when no RectTransform has the name, so a renamed
    /// object fails here instead of at a later assertion.
    /// </summary>
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static void Tap(string name) => Host.Click(Host.ScreenPointOf(Find(name)));
    /// <summary>
    /// The speaker's Blue and Orange states are told apart only by the name of its RawImage
    /// texture.
    /// </summary>
    static string Look(string name) => Find(name).GetComponent<RawImage>().texture.name;

    [Fact]
    public void SpeakersPlayTheirClipsTurnOrangeWhilePlayingAndEffectsAndMusicUseTheirSlots()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Speakers.unity", Media.BuildSpeakersPage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var fx = Scenes.UIObjects.fxSource;
        var music = Scenes.UIObjects.musicSource;
        Host.RunSeconds(0.7f);
        Assert.False(music.isPlaying);  // a task page fades the menu music out

        // effects slots: hover and click
        Host.PointerEnter(Find("SoundButton"));
        Assert.Equal("Hover", fx.clip.name);
        Tap("SoundButton");
        Assert.Equal("Click", fx.clip.name);

        // the speaker plays on the effects source and is orange until that source is silent
        Tap("SpeakerButton");
        Assert.Equal("Word", fx.clip.name);
        Assert.Equal("Orange", Look("SpeakerButton"));
        // The two waits of 1 s and 1.1 s bracket the point where the Click effect ends. The
        // speaker stays orange while any clip still sounds on the effects source, even one it did
        // not start.
        Host.RunSeconds(1f);
        Tap("SoundButton");  // another effect cuts the word off
        Assert.Equal("Click", fx.clip.name);
        Assert.Equal("Orange", Look("SpeakerButton"));
        Host.RunSeconds(1.1f);
        Assert.Equal("Blue", Look("SpeakerButton"));
        Tap("SpeakerButton");
        Tap("SpeakerButton");  // a second press stops it
        Assert.False(fx.isPlaying);
        Assert.Equal("Blue", Look("SpeakerButton"));

        var solo = Find("SoloSpeaker").GetComponent<AudioSource>();
        Tap("SoloSpeaker");
        Host.Frame();
        Assert.True(solo.isPlaying);
        Assert.Equal("Orange", Look("SoloSpeaker"));
        Tap("SoloSpeaker");
        Assert.False(solo.isPlaying);
        Assert.Equal("Blue", Look("SoloSpeaker"));
        Tap("SoloSpeaker");
        // Without a second press, the clip has played out within 2.1 s and the icon has gone back
        // to blue by itself.
        Host.RunSeconds(2.1f);
        Assert.Equal("Blue", Look("SoloSpeaker"));
        Find("SoloSpeaker").GetComponent<SoloSpeaker>().StopPlaying();  // leaving the song gives the menu music back
        Assert.True(music.isPlaying);

        var picture = Find("PictureSound").GetComponent<AudioSource>();
        Tap("PictureSound");
        Host.Frame();
        Assert.Equal("Picture", picture.clip.name);
        Assert.Equal("StopIcon", Find("PictureSound").transform.GetChild(1).GetComponent<Image>().sprite.name);
        Host.RunSeconds(2.1f);
        Assert.False(picture.isPlaying);
        Assert.Equal("PlayIcon", Find("PictureSound").transform.GetChild(1).GetComponent<Image>().sprite.name);

        Tap("OneShot");
        Assert.Equal("Ding", Host.PlayedOneShots.Last().clip.name);
        Tap("OwnClip");
        Assert.True(Find("OwnClip").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Host.Exceptions);
    }
}
