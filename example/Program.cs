// The start: does the Unity player's part for scenes 0-2 and runs the frame loop until the home page is up.
using System;
using EngineHost;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.RegisterBuildList();
            // The scene handlers are attached before StartProgram so that loads and unloads made
            // during start-up are logged too.
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"loaded   {scene.buildIndex} {scene.path} ({mode})");
            SceneManager.sceneUnloaded += scene => Console.WriteLine($"unloaded {scene.buildIndex} {scene.path}");
            bool up = Scenes.StartProgram();
            // Exceptions are printed before the result is checked, so they also show when start-up
            // fails.
            foreach (var e in Host.Exceptions) Console.Error.WriteLine(e);
            if (!up) { Console.Error.WriteLine("The home page did not come up."); return 1; }
            Console.WriteLine($"home page up after {UnityEngine.Time.time:F1} s: module logic {SceneDetails.moduleLogicArray[0].GetType().Name}, environment {SceneDetails.Enviroment}, music {(Scenes.UIObjects.musicSource.isPlaying ? "on" : "off")}");
            // An exception caught during start-up still gives exit code 1, even though the home
            // page came up.
            return Host.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
