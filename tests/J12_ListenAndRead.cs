using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J12_ListenAndRead
{
    static GameObject Find(string name) => Object.FindObjectsByType<RectTransform>(FindObjectsSortMode.None).First(t => t.name == name).gameObject;
    static string Lit(ClickableText piece) => string.Join("|", piece.myText.text.Split("<color=#0000FF>").Skip(1).Select(s => s.Substring(0, s.IndexOf("</color>"))));

    [Fact]
    public void SentencesLightUpInTimeTheTextScrollsAndClicksParagraphsAndKaraokePlayTheirPart()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Listen and read.unity", Media.BuildListenAndReadPage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var logic = Object.FindFirstObjectByType<ListenAndReadLogic>();
        var source = logic.audioSource;
        var top = logic.clickableSections[0].script[0];
        var bottom = logic.clickableSections[2].script[0];
        var content = (RectTransform)logic.contentContainer;
        var play = Scenes.UIObjects.buttons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>();
        void ClickSentence(ClickableText piece, int link)
        {
            var info = piece.myText.textInfo;
            var c = info.characterInfo[info.linkInfo[link].linkTextfirstCharacterIndex + 1];
            Host.Click((Vector2)piece.myText.rectTransform.TransformPoint((c.bottomLeft + c.topRight) / 2));
        }

        Host.Click(play.gameObject);
        Host.RunSeconds(2f);
        Assert.Equal("One.", Lit(top));
        Host.RunSeconds(3f);
        Assert.Equal("Two.", Lit(top));
        ClickSentence(top, 0);  // clicks are ignored while everything is read
        Host.Frame();
        Assert.Equal("Two.", Lit(top));
        Assert.InRange(source.time, 5f, 5.2f);

        // the karaoke track takes over at the same time
        Host.Click(Find("KaraokeButton"));
        Host.Frame();
        Assert.Equal("Karaoke", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.InRange(source.time, 5f, 5.2f);

        // the last sentence lies below the reading band: the text scrolls up to it
        Host.RunSeconds(2.5f);
        Assert.Equal("", Lit(top));
        Assert.Equal("Three.", Lit(bottom));
        Assert.Equal(940f - 50f - 41f, content.anchoredPosition.y, 1f);  // its depth less the top band and a link's height
        Host.RunSeconds(3f);
        Assert.False(source.isPlaying);
        Assert.Equal("", Lit(bottom));
        Assert.False(play.isToggled);

        // a clicked sentence plays alone (the text scrolled back up to it); another click moves to that one
        Host.ScrollOver(Find("Window"), new Vector2(0, content.anchoredPosition.y));
        ClickSentence(top, 1);
        Host.RunSeconds(1f);
        Assert.Equal("Two.", Lit(top));
        Assert.InRange(source.time, 4.9f, 5.1f);
        ClickSentence(top, 0);
        Host.RunSeconds(0.5f);
        Assert.Equal("One.", Lit(top));
        Assert.InRange(source.time, 1.4f, 1.6f);
        Host.RunSeconds(3f);
        Assert.False(source.isPlaying);
        Assert.Equal("", Lit(top));

        // a paragraph button plays its paragraph only, then gives the controls back; a second press cancels it;
        // sentence clicks work after either
        Host.Click(Find("ParagraphButton0"));
        Host.RunSeconds(1f);
        Assert.Equal("One.", Lit(top));
        Assert.False(play.isActive);
        Host.Click(Find("ParagraphButton0"));
        Host.Frame();
        Assert.False(source.isPlaying);
        ClickSentence(top, 1);
        Host.RunSeconds(1f);
        Assert.Equal("Two.", Lit(top));
        Host.RunSeconds(3f);
        Host.Click(Find("ParagraphButton0"));
        Host.RunSeconds(5f);
        Assert.Equal("Two.", Lit(top));
        Host.RunSeconds(1.5f);
        Assert.False(source.isPlaying);
        Assert.True(play.isActive);
        Host.ScrollOver(Find("Window"), new Vector2(0, content.anchoredPosition.y));  // back up to the first sentence
        ClickSentence(top, 0);
        Host.RunSeconds(0.5f);
        Assert.Equal("One.", Lit(top));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASeekPastTheLastSentenceEndsTheReadingAndGivesTheControlsBack()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Listen and read.unity", Media.BuildListenAndReadPage);
        Assert.True(Scenes.StartProgram());
        Assert.True(Media.Open(page));
        var source = Object.FindFirstObjectByType<ListenAndReadLogic>().audioSource;
        var bar = Scenes.UIObjects.gameMaster.avController.audioProgressBar;
        var play = Scenes.UIObjects.buttons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>();

        Host.Click(play.gameObject);
        Host.RunSeconds(2f);
        // a press at nine tenths of the bar (10.8 s of 12) lands past the last sentence's end (10 s)
        var r = (RectTransform)bar.slider.transform;
        Host.Click(Host.ScreenPointOf(bar.slider.gameObject) + new Vector2(r.rect.width * 0.4f, 0));
        Host.RunSeconds(1f);
        Assert.False(source.isPlaying || play.isToggled);
        Assert.Empty(Host.Exceptions);
    }
}
