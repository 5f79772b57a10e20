using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Navigation;

public class J03_MainMenu
{
    static string Press(string button, int mouseButton = 0)
    {
        Host.Click(Find(button), mouseButton);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        return SceneDetails.LoadedModulePath;
    }

    [Fact]
    public void MenuButtonsLoadTheirPagesOrOpenTheWordSearch()
    {
        Scenes.RegisterBuildList();
        RegisterScenes();
        Assert.True(Scenes.StartProgram());

        Assert.True(Load(Menu));
        Assert.Equal(Scenes.LessonFolder + "Page 1.unity", Press("BookButton"));
        Assert.True(Load(Menu));
        Assert.Equal(Scenes.LessonFolder + "Page 2.unity", Press("VocabularyButton"));
        Assert.Equal(Enviroment.Vocabulary, SceneDetails.Enviroment);
        Assert.True(Load(Menu));
        Assert.Equal(LessonIndexPath, Press("LessonLink"));

        // the hovered unit panel picks the folder of the lesson buttons; a right press locks the panels
        Assert.True(Load(Menu));
        Host.PointerEnter(Find("Unit2"));
        Host.Click(Find("Unit2"), 1);
        Host.PointerEnter(Find("Unit1"));
        Host.RunSeconds(1f);  // the lesson buttons have risen in their places
        Assert.Equal(MenuPath, SceneDetails.LoadedModulePath);  // a right press loads nothing
        Assert.Equal(MenuLessonPath, Press("LessonButton2"));

        // the word search button opens pop-up 1, framed with its Exit, over the menu, which stays; the Exit closes it
        Assert.True(Load(Menu));
        var popUps = Scenes.UIObjects.gameMaster.GetComponent<PopUpCanvasesController>();
        Host.Click(Find("WordSearchButton"));
        Assert.True(popUps.PopUpCanvases[1].enabled && popUps.isCanvasOpen[1]);
        Assert.Equal(VisibleWindows.WordSearch, VisibleWindowModel_static.VisibleWindow);
        Assert.Equal(2, popUps.wordSearchManager.MasterWordListEntries.Count);
        Assert.True(Find("BookButton").transform.root.GetComponent<Canvas>().enabled);
        Assert.Same(popUps.wordSearchManager.OrangeFrameWithExit, popUps.wordSearchManager.transform.GetChild(0).GetComponent<Image>().sprite);
        Host.Click(Find("BookButton"));
        Assert.True(SceneDetails.loadingPageComplete);  // the window takes a press over the book button behind it
        Host.Click(Find("Exit"));
        Assert.False(popUps.PopUpCanvases[1].enabled || popUps.isCanvasOpen[1]);
        Assert.Equal(VisibleWindows.Module, VisibleWindowModel_static.VisibleWindow);
        Assert.Empty(Host.Exceptions);
    }
}
