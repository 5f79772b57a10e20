/*
 * Starts the program from its first scene: it loads build index 0, waits for scene 1, presses the
 * intro controller's object, and expects the home page with the main menu logic, the Coursebook
 * environment and music playing, while scene 0 is no longer valid.
 */
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J01_Start
{
    [Fact]
    public void PointerPressSkipsTheIntroAndTheHomePageComesUp()
    {
        Scenes.RegisterBuildList();
        SceneManager.LoadScene(0);
        Assert.True(Host.RunUntil(() => SceneManager.GetSceneByBuildIndex(1).isLoaded, 2f));
        Host.Frames(2);

        Host.PointerDown(Object.FindFirstObjectByType<IntroPageController>().gameObject);

        Assert.True(Host.RunUntil(Scenes.HomeIsUp, 3f));
        Assert.False(SceneManager.GetSceneByBuildIndex(0).IsValid());
        Assert.IsType<MainMenuLogic>(SceneDetails.moduleLogicArray[0]);
        Assert.Equal(Enviroment.Coursebook, SceneDetails.Enviroment);
        Assert.True(Scenes.UIObjects.musicSource.isPlaying);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RepeatedPressesSkipTheIntroOnce()
    {
        Scenes.RegisterBuildList();
        SceneManager.LoadScene(0);
        Assert.True(Host.RunUntil(() => SceneManager.GetSceneByBuildIndex(1).isLoaded, 2f));
        Host.Frames(2);

        var intro = Object.FindFirstObjectByType<IntroPageController>().gameObject;
        // Two presses a frame apart; the test then runs eight more seconds so that an error logged
        // late by the second press would still turn up in Host.Logs.
        Host.PointerDown(intro);
        Host.Frame();
        Host.PointerDown(intro);

        Assert.True(Host.RunUntil(Scenes.HomeIsUp, 3f));
        Host.RunSeconds(8f);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
        Assert.Empty(Host.Exceptions);
    }
}
