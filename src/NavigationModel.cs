/*
 * Turns the scene path held in SceneDetails.LoadedModulePath into build indices for navigation,
 * returning -1 when no target exists. Next and previous lookups scan build settings for the
 * nearest scene in the same folder at the same depth. When the current scene is a task, the
 * existence checks use the SceneDetails task counters instead. The remaining lookups rewrite the
 * path, by trimming segments, swapping book folders or building grammar unit paths, and resolve
 * the result by exact path match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class NavigationModel
{
    /// <summary>
    /// Wrapped around a unit number, e.g. unit 4 gives "Assets/Scenes/PE1/GR/Unit 4/Lesson0.unity".
    /// </summary>
    private static string grammarUnitPathFirstHalf = "Assets/Scenes/PE1/GR/Unit ";
    private static string grammarUnitPathSecondtHalf = "/Lesson0.unity";


    public static int GetNextScene()
    {
        int returnValue = -1;


        Scene currentScene = SceneManager.GetSceneByPath(SceneDetails.LoadedModulePath);
        int levelIndex = currentScene.buildIndex;
        string testPath = SceneDetails.LoadedModulePath;
        // folderPath keeps its trailing slash, so "Assets/Scenes/A/B.unity" gives
        // "Assets/Scenes/A/". The slash-count test below then rejects "Assets/Scenes/A/D/E.unity",
        // which contains that folder but lies one level deeper.
        string folderPath = testPath.Substring(0, testPath.LastIndexOf('/') + 1);

        // The first match after the current build index wins; -1 remains if none is found.
        for (int i = levelIndex + 1; i < SceneManager.sceneCountInBuildSettings; i++)
        {


            string _ScenePath = SceneUtility.GetScenePathByBuildIndex(i);



            if (_ScenePath.Contains(folderPath))
            {
                if (MyGameUtilities.CountCharsInPath(_ScenePath, '/') == MyGameUtilities.CountCharsInPath(testPath, '/'))
                {
                    returnValue = i;
                    break;
                }
            }



        }


        return returnValue;
    }

    private static int FindTheNextGrammarUnitIndex()
    {
        // Multiples of 6, including 0, get -1; otherwise UnitIndex + 1 is resolved, so unit 5
        // leads to unit 6 and unit 6 to -1.
        if (SceneDetails.UnitIndex % 6 == 0)
        {
            return -1;
        }
        else
        {
            return SceneUtility.GetBuildIndexByScenePath(grammarUnitPathFirstHalf + (SceneDetails.UnitIndex + 1).ToString() + grammarUnitPathSecondtHalf);
        }
    }


    private static int FindThePreviousGrammarUnitIndex()
    {
        Debug.Log(SceneDetails.UnitIndex);
        // Unit 0 and units 1, 7, 13 and so on get -1; unit 8 resolves to unit 7.
        if ((SceneDetails.UnitIndex == 0) || (SceneDetails.UnitIndex - 1) % 6 == 0)
        {
            return -1;
        }
        else
        {
            return SceneUtility.GetBuildIndexByScenePath(grammarUnitPathFirstHalf + (SceneDetails.UnitIndex - 1).ToString() + grammarUnitPathSecondtHalf);
        }
    }

    public static int GetPreviousScene()
    {


        // Side effect: a task scene has TaskIndex reset to -1 whenever the previous scene is
        // looked up here.
        if (SceneDetails.isSceneATask)
        {
            SceneDetails.TaskIndex = -1;
        }

        int returnValue = -1;


        Scene currentScene = SceneManager.GetSceneByPath(SceneDetails.LoadedModulePath);
        int levelIndex = currentScene.buildIndex;
        string testPath = SceneDetails.LoadedModulePath;
        string folderPath = testPath.Substring(0, testPath.LastIndexOf('/') + 1);

        // Stops above build index 0, so index 0 is never returned.
        for (int i = levelIndex - 1; i > 0; i--)
        {


            string _ScenePath = SceneUtility.GetScenePathByBuildIndex(i);



            if (_ScenePath.Contains(folderPath))
            {
                if (MyGameUtilities.CountCharsInPath(_ScenePath, '/') == MyGameUtilities.CountCharsInPath(testPath, '/'))
                {
                    returnValue = i;
                    break;
                }
            }



        }



        return returnValue;

    }

    public static bool Does_previous_scene_exist()
    {


        // Task scenes answer from TaskIndex alone, true only above 1, and skip GetPreviousScene,
        // so TaskIndex is not reset here.
        if (SceneDetails.isSceneATask)
        {
            if (SceneDetails.TaskIndex <= 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        if (GetPreviousScene() == -1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static bool Does_next_scene_exist()
    {
        if (SceneDetails.isSceneATask)
        {
            if (SceneDetails.TaskIndex >= SceneDetails.TaskCount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        if (GetNextScene() == -1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// Drops the file name, then cuts the folder at its last '-' and appends ".unity", so
    /// "Assets/Scenes/A/L-3/T.unity" becomes "Assets/Scenes/A/L.unity". If the remaining path has
    /// no '-' at all, build index 2 is returned without searching.
    /// </summary>
    public static int LoadGoUpScene()
    {
        int returnValue = -1;
        string path = SceneDetails.LoadedModulePath;
        Debug.Log(path);
        path = path.Substring(0, path.LastIndexOf('/'));
        Debug.Log(path);
        if (path.Contains("-") == false)
        {
            returnValue = 2;
        }
        else
        {
            path = path.Substring(0, path.LastIndexOf('-'));
            path += ".unity";
            Debug.Log(path);


            for (int i = SceneManager.sceneCountInBuildSettings - 1; i > 0; i--)
            {


                string _ScenePath = SceneUtility.GetScenePathByBuildIndex(i);



                if (_ScenePath == path)
                {
                    returnValue = i;
                    break;
                }
            }
            
        }

        Debug.Log(returnValue + "   mmmmmmmmmmmmmmmmmmmmmmmm");
        return returnValue;
    }


    public static int GetTheOtherBookTypeScene(BookTypes _booktype)
    {
        string path = SceneDetails.LoadedModulePath;
        if (path == null)
        {
            return -1;
        }

        // Six slashes means two folders below the book folder, so
        // "Assets/Scenes/WHO/A/B/C/T.unity" is cut to "/B.unity"; otherwise only the file name
        // with its leading slash is kept. Either piece is then looked up under
        // "Assets/Scenes/WHO/" plus the book type name.
        if (MyGameUtilities.CountCharsInPath(SceneDetails.LoadedModulePath, '/') == 6)
        {
            path = path.Substring(0, path.LastIndexOf('/'));
            path = path.Substring(0, path.LastIndexOf('/'));
            path += ".unity";
            path = path.Substring(path.LastIndexOf('/'));
        }
        else
        {
            path = path.Substring(path.LastIndexOf("/"));
        }
        return FindSceneIndexFromScenePath("Assets/Scenes/WHO/" + _booktype.ToString() + path);

    }

    public static int GetTheOtherBookTypeScene(bool isIndex)
    {
        string path = SceneDetails.LoadedModulePath;
        if (path == null)
        {
            return -1;
        }
        // Swaps every "CB" for "WB", or else every "WB" for "CB"; a path with neither comes back
        // unchanged and resolves to itself.
        if (path.Contains("CB"))
        {
            path = path.Replace("CB", "WB");
        }
        else
        {
            path = path.Replace("WB", "CB");
          
        }


        return FindSceneIndexFromScenePath(path);
    }




    /// <summary>
    /// Exact, case-sensitive match from build index 0 upward; -1 when absent.
    /// </summary>
    private static int FindSceneIndexFromScenePath(string path)
    {


        int returnValue = -1;


        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            if (SceneUtility.GetScenePathByBuildIndex(i) == path)
            {
                returnValue = i;
                break;
            }

        }
        return returnValue;
    }


    internal static int GetTheTheLessonIndexOfTheLoadedTask()
    {
        string path = SceneDetails.LoadedModulePath;
        // Remember and Songs tasks map to fixed scenes. Other paths lose two segments and gain
        // ".unity", so "Assets/Scenes/A/L/T/X.unity" resolves "Assets/Scenes/A/L.unity".
        if (path.Contains("Remember"))
        {
            path = @"Assets/Scenes/WHO/Remember/Remember.unity";
        }
        else if (path.Contains("Songs"))
        {
            path = @"Assets/Scenes/WHO/Songs/Songs.unity";
        }
        else
        {
            Debug.Log(path);
            int lastIndexOfSlash = path.LastIndexOf("/");
            path = path.Substring(0, lastIndexOfSlash);
            lastIndexOfSlash = path.LastIndexOf("/");
            path = path.Substring(0, lastIndexOfSlash);
            path += ".unity";
        }
        return SceneUtility.GetBuildIndexByScenePath(path);

       
    }
}
