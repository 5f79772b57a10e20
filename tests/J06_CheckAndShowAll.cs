using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Navigation;

public class J06_CheckAndShowAll
{
    static bool Toggled(UIButton b) => Button(b).GetComponent<IInteractiveButton>().isToggleOn();
    static void Press(UIButton b) { Host.Click(Button(b)); Host.RunSeconds(0.5f); }
    static string Sound() => Scenes.UIObjects.fxSource.isPlaying ? Scenes.UIObjects.fxSource.clip.name : null;

    [Fact]
    public void CheckAndShowAllGoToEveryLogicOfThePageAndResetReloadsIt()
    {
        Scenes.RegisterBuildList();
        int exercise = Host.RegisterScene(Scenes.LessonFolder + "Exercise.unity", BuildExercisePage);
        Assert.True(Scenes.StartProgram());
        var gm = Scenes.UIObjects.gameMaster;
        SceneDetails.TaskCount = 1;
        SceneDetails.TaskIndex = 1;

        // a page whose only logic checks right
        Assert.True(Load(3));
        Assert.False(Active(UIButton.Check) || Active(UIButton.ShowAll));
        gm.SwitchButtonState(UIButton.Check);  // as a logic does once there is something to check
        Press(UIButton.Check);
        Assert.Equal("Right", Sound());

        // blank, oral summary and special case logics: one of them checks wrong
        Assert.True(Load(exercise));
        Assert.Equal(3, SceneDetails.moduleLogicArray.Length);
        var summary = (OralSummaryLogic)SceneDetails.moduleLogicArray[1];
        Assert.True(Active(UIButton.ShowAll));
        gm.SwitchButtonState(UIButton.Check);
        Press(UIButton.Check);
        Assert.Equal("Wrong", Sound());

        Press(UIButton.ShowAll);
        Assert.True(summary.entries.TrueForAll(e => e.activeSelf));
        Assert.False(Active(UIButton.Check));
        Press(UIButton.ShowAll);
        Assert.True(summary.entries.TrueForAll(e => !e.activeSelf));
        Assert.True(Active(UIButton.Check) && Toggled(UIButton.Check));  // checking goes on as before

        // reset reloads the page: a fresh module, nothing shown, nothing toggled
        Press(UIButton.ShowAll);
        Host.PointerDown(Button(UIButton.Reset));
        Host.PointerUp(Button(UIButton.Reset));
        Assert.False(SceneDetails.loadingPageComplete);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Assert.Equal(Scenes.LessonFolder + "Exercise.unity", SceneDetails.LoadedModulePath);
        var reloaded = (OralSummaryLogic)SceneDetails.moduleLogicArray[1];
        Assert.NotSame(summary, reloaded);
        Assert.False(summary);  // the old page is gone
        Assert.True(reloaded.entries.TrueForAll(e => !e.activeSelf));
        Assert.False(Toggled(UIButton.ShowAll) || Toggled(UIButton.Check));

        // and Reset reloads it again
        Host.Click(Button(UIButton.Reset));
        Assert.False(SceneDetails.loadingPageComplete);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Assert.NotSame(reloaded, SceneDetails.moduleLogicArray[1]);
        Assert.Empty(Host.Exceptions);
    }
}
