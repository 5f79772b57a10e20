using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Navigation;

public class J09_CreditsAndSongMenu
{
    [Fact]
    public void CreditsRollAndCloseAndASongButtonLoadsItsSong()
    {
        Scenes.RegisterBuildList();
        RegisterScenes();
        Assert.True(Scenes.StartProgram());

        // credits: the panel slides in, the titles roll with their music, then it closes itself; again when opened again
        Assert.True(Load(Menu));
        var credits = Find("Credits_Canvas");
        var text = (RectTransform)Find("CreditsText").transform;
        for (int i = 0; i < 2; i++)
        {
            Host.Click(Find("CreditsButton"));
            Host.RunSeconds(0.7f);
            Assert.Equal(0f, ((RectTransform)Find("BlackScreen").transform).anchoredPosition.x, 3);
            Assert.True(credits.GetComponent<AudioSource>().isPlaying);
            Host.RunSeconds(10f);
            Assert.InRange(text.anchoredPosition.y, 600f, 900f);  // half way up after 10 of its 20 s
            Host.RunSeconds(14f);
            Assert.False(credits.activeSelf);
        }

        // songs: the first pick locks the buttons, changes the record's sticker, then loads that song
        Assert.True(Load(SongMenu));
        Host.RunSeconds(0.7f);
        Assert.False(Scenes.UIObjects.musicSource.isPlaying);  // the menu music gives way to the previews
        var manager = Object.FindFirstObjectByType<SongMenuManager>();
        Assert.True(manager.GetComponent<AudioSource>().isPlaying);
        Host.Click(Find("Song2"));
        Host.Click(Find("Song3"));  // ignored
        Host.RunSeconds(1.1f);
        Assert.Equal("Sticker2", manager.vinilSticker.texture.name);
        Assert.False(Find("Song1").GetComponent<Image>().raycastTarget);
        Assert.Equal(Find("Song2").transform, manager.greenLightTransform.parent);
        Assert.False(manager.GetComponent<AudioSource>().isPlaying);
        Assert.True(Host.RunUntil(() => SceneDetails.LoadedModulePath == SongPath && SceneDetails.loadingPageComplete, 4f));
        Assert.Empty(Host.Exceptions);
    }
}
