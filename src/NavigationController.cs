/*
 * Moves between scenes through the GameMaster on the same object. Each public call returns early
 * until SceneDetails.loadingPageComplete is set. Home and parent navigation turn scene paths into
 * build indices. Next and previous either ask NavigationModel for the target scene or, inside a
 * task, step the build index by one and move SceneDetails.TaskIndex with it. Awake caches
 * gameMaster, which every navigation call uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class NavigationController : MonoBehaviour
{
    private GameMaster gameMaster;

    public void NavigateHome()
    {
        if (SceneDetails.loadingPageComplete)
        {
            SceneDetails.isReviewMode = false;
            gameMaster.LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(2));
        }
    }
   
    public void GoUp()
    {
        if (!SceneDetails.loadingPageComplete)
            return;

        int numberToLoad = -1;
        
        // Strips the leading "Assets/", then repeatedly replaces the path with
        // ReturnThePathOneUp's result until GetBuildIndexByScenePath returns something other than
        // -1, its value for a path not in the build. The path "Scenes" ends the loop at build
        // index 2, the same scene NavigateHome loads.
        string mypath = SceneDetails.LoadedModulePath.Remove(0, "Assets/".Length);
        
        do
        {
           
            mypath = MyGameUtilities.ReturnThePathOneUp(mypath);
            print("new path="+ mypath);
            
            if (mypath != "Scenes")
            {
                numberToLoad = SceneUtility.GetBuildIndexByScenePath(mypath);
            }
            else
            {
                numberToLoad = 2;
            }

        } while (numberToLoad==-1);
        
        
        gameMaster.LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(numberToLoad));
        
    }

    public void LoadNextScene()
    {
        if (!SceneDetails.loadingPageComplete)
            return;

        // Outside a task, the task index is reset to -1. The last selected lesson is also cleared,
        // except for paths containing TimeForFun or modules of type StoryKaraoke, which keep it.
        if (!SceneDetails.isSceneATask)
        {
            SceneDetails.TaskIndex = -1;
            if ((!SceneDetails.LoadedModulePath.Contains("TimeForFun")) &&
                (SceneDetails.moduleLogicArray[0].ReturnModuleType() != Modules.StoryKaraoke))
            {
                SceneDetails.LastSelectedLesson = -1;
            }

            int myNextScene = NavigationModel.GetNextScene();
            gameMaster.LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(myNextScene));
        }
        else
        {
            // Within a task, the next task is taken to be the next build index, so TaskIndex and
            // the scene index advance together.
            SceneDetails.TaskIndex++;
            print(SceneDetails.CurrentSceneBuildIndex);
            gameMaster.LoadSceneById(SceneDetails.CurrentSceneBuildIndex + 1);
        }
    }

    public void LoadPreviousScene()
    {
        if (!SceneDetails.loadingPageComplete)
            return;

        if (!SceneDetails.isSceneATask)
        {
            SceneDetails.TaskIndex = -1;
            if ((!SceneDetails.LoadedModulePath.Contains("TimeForFun")) &&
                (SceneDetails.moduleLogicArray[0].ReturnModuleType() != Modules.StoryKaraoke))
            {
                SceneDetails.LastSelectedLesson = -1;
            }

            int myNextScene = NavigationModel.GetPreviousScene();
            gameMaster.LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(myNextScene));
        }
        else
        {
            // Mirror of the task branch in LoadNextScene: TaskIndex and the build index both step
            // back by one.
            SceneDetails.TaskIndex--;
            print(SceneDetails.CurrentSceneBuildIndex);
            gameMaster.LoadSceneById(SceneDetails.CurrentSceneBuildIndex - 1);
        }
    }

    public void LoadTheOtherBookTypeScene(BookTypes _bookType)
    {
        if (!SceneDetails.loadingPageComplete)
            return;

        int myNextScene = NavigationModel.GetTheOtherBookTypeScene(_bookType);
        gameMaster.LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(myNextScene));
    }

    public void Awake()
    {
        gameMaster = GetComponent<GameMaster>();
    }
}
