/*
 * Loads pages through the GameMaster in three ways, by path, by LoadAndUnload and by build index.
 * After each load it checks that the page before is unloaded and that the control bar's buttons
 * follow TaskIndex out of TaskCount. Active reads a bar button's state through its
 * IInteractiveButton.
 */
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J02_PageLoading
{
    static bool Active(UIButton b) => Scenes.UIObjects.buttons[(int)b].GetComponent<IInteractiveButton>().isActive();

    [Fact]
    public void GameMasterLoadsAPageUnloadsTheOldOneAndSetsTheToolbar()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        var gm = Scenes.UIObjects.gameMaster;
        SceneDetails.TaskCount = 3; // as the lesson's index page sets them
        SceneDetails.TaskIndex = 1;

        gm.LoadSceneByPath(Scenes.LessonFolder + "Page 1.unity");
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        // Once Page 1 (build index 3) has loaded, the scene at build index 2 is no longer valid,
        // so the old page was unloaded rather than kept.
        Assert.False(SceneManager.GetSceneByBuildIndex(2).IsValid());
        Assert.True(SceneManager.GetSceneByBuildIndex(3).isLoaded);
        Assert.Equal(Scenes.LessonFolder + "Page 1.unity", SceneDetails.LoadedModulePath);
        Assert.IsType<BlankLogic>(SceneDetails.moduleLogicArray[0]);
        Assert.True(SceneDetails.isSceneATask);
        // With TaskIndex 1 of 3, Next is on and Previous off; at 3 of 3 this flips, and at 2 both
        // are on.
        Assert.True(Active(UIButton.Home) && Active(UIButton.Next));
        Assert.False(Active(UIButton.Previous) || Active(UIButton.Check));
        Host.RunSeconds(1f);
        Assert.Equal(1f, gm.buttonsSetUpController.navigationCanvasGroup.alpha);

        // A page whose logic asks, once handed the GameMaster, for the bar to be hidden.
        SceneDetails.TaskIndex = 3;
        gm.LoadAndUnload(Scenes.LessonFolder + "Page 3.unity");
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Assert.False(SceneManager.GetSceneByBuildIndex(3).IsValid());
        Assert.True(Active(UIButton.Previous));
        Assert.False(Active(UIButton.Next));
        Assert.Equal(0f, gm.buttonsSetUpController.navigationCanvasGroup.alpha);
        Assert.False(gm.buttonsSetUpController.isUIVisible);

        SceneDetails.TaskIndex = 2;
        gm.LoadSceneById(4);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        // The last scene in the loaded list is the page just loaded by id, build index 4.
        Assert.Equal(4, SceneManager.GetSceneAt(SceneManager.sceneCount - 1).buildIndex);
        Assert.True(Active(UIButton.Previous) && Active(UIButton.Next));
        Assert.Empty(Host.Exceptions);
    }
}
