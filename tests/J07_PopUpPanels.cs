using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Navigation;

public class J07_PopUpPanels
{
    static void Press(UIButton b) { Host.Click(Button(b)); Host.RunSeconds(0.5f); }

    [Fact]
    public void OnePanelOpensAtATimeAndTheModuleAudioPausesBehindIt()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Reading.unity", BuildPopUpPage);
        Assert.True(Scenes.StartProgram());
        SceneDetails.TaskCount = 1;
        SceneDetails.TaskIndex = 1;
        Assert.True(Load(page));
        var popUps = Scenes.UIObjects.gameMaster.GetComponent<PopUpCanvasesController>();
        var audio = SceneDetails.soundManager.audioSource;
        Assert.True(Active(UIButton.ShowMore) && Active(UIButton.GrammarReference));
        Assert.False(Active(UIButton.ShowVideo) || Active(UIButton.Captions));  // the page links neither

        Press(UIButton.PlayPause);
        Assert.True(audio.isPlaying);

        // grammar reference: built from the page's sprite (scaled to 1920 wide), module hidden, track paused
        Press(UIButton.GrammarReference);
        var grammar = popUps.PopUpCanvases[3].GetComponent<GrammarReferenceManager>();
        Assert.True(popUps.PopUpCanvases[3].enabled && popUps.isCanvasLoaded[3]);
        Assert.Same(SceneDetails.moduleLinks.grammarReference, grammar.imageLocation.sprite);
        Assert.Equal(new Vector2(1920, 480), grammar.imageLocation.rectTransform.sizeDelta);
        Assert.Equal(VisibleWindows.GrammarReference, VisibleWindowModel_static.VisibleWindow);
        Assert.False(SceneDetails.GameCanvas.enabled);
        Assert.False(audio.isPlaying);
        Assert.True(audio.time > 0.4f);
        Assert.False(Active(UIButton.PlayPause) || Active(UIButton.Stop));

        // show more replaces it: one image slot per picture, the other panel closed and untoggled
        Press(UIButton.ShowMore);
        var showMore = popUps.PopUpCanvases[0].GetComponent<ShowMoreManager>();
        Assert.True(popUps.PopUpCanvases[0].enabled);
        Assert.False(popUps.PopUpCanvases[3].enabled || popUps.isCanvasOpen[3]);
        Assert.False(Button(UIButton.GrammarReference).GetComponent<MyUIToggle>().isToggled);
        Assert.Same(SceneDetails.moduleLinks.showMore[1], showMore.rawImage[1].texture);
        Assert.False(showMore.rawImage[2].gameObject.activeSelf);
        Assert.Equal(VisibleWindows.ShowMore, VisibleWindowModel_static.VisibleWindow);
        Assert.True(Active(UIButton.PlayPause) && Active(UIButton.Stop));  // the paused track can go on or stop

        // closing it shows the module again; the track stays paused until play
        Press(UIButton.ShowMore);
        Assert.False(popUps.PopUpCanvases[0].enabled);
        Assert.Equal(VisibleWindows.Module, VisibleWindowModel_static.VisibleWindow);
        Assert.True(SceneDetails.GameCanvas.enabled);
        Assert.False(audio.isPlaying);

        // on a game page (a root named Game_canvas) the word search hides the page and has no Exit; its bar button closes it
        Press(UIButton.WordSearch);
        Assert.True(popUps.PopUpCanvases[1].enabled);
        Assert.False(SceneDetails.GameCanvas.enabled || popUps.wordSearchManager.ExitButton.activeSelf);
        Press(UIButton.WordSearch);
        Assert.False(popUps.PopUpCanvases[1].enabled);
        Assert.True(SceneDetails.GameCanvas.enabled);
        Assert.Empty(Host.Exceptions);
    }
}
