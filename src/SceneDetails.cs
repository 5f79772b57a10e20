using UnityEngine;

/// <summary>
/// Global state for the loaded lesson scene, shared across scenes through static fields.
/// </summary>
public static class SceneDetails
{
    //this isused so we know when to reload since the loading procedure is different since there is no bigger scene holding other scenes, but smaller header and body scenes
    public static int lessonBuildIndex = 1;
    public static int CurrentSceneBuildIndex = -1;

    public static int TaskIndex = -1;
    public static int LastSelectedLesson = 0;

    public static int UnitIndex = 0;

    public static int TaskCount= 0;

    public static bool isReviewMode = false;
    public static bool isGameMode = false;

    private static Enviroment _enviroment = Enviroment.Coursebook;
    public static int PreviousBookType = 0;

    public static bool isSceneATask = false; //in order to not put wb toolbar in filmdetails scenes. do not change this value in the PageChangeController, but ratherin the loadLesson. Ok to reset it to false
    public static bool loadingPageComplete= true;

    //for toolkit button
    internal static bool isWhiteboardPanelVisible = false;
    internal static bool isWhiteboardPanelSelectedToBeVisible = false;

    public static string LoadedModulePath;

    public static IInteractiveModuleLogic[] moduleLogicArray;
    public static ShowMoreGrammarReferenceVideoLinks moduleLinks;

    public static SAMaster soundManager;

    public static Enviroment Enviroment //in order to change the UI of the entiry book when Reading for example is selected 
    {
        get { return _enviroment; }
        set
        {
            // Side effects run only on a real change, and the previous environment is kept as its
            // int value.
            if (_enviroment != value)
            {
                PreviousBookType = (int)_enviroment;
                _enviroment = value;
                Debug.Log("change" + value.ToString());
                if (value == Enviroment.Games)
                {
                    WhiteBoardToolBarController.ForceToHideTheWhiteboardPanel();
                    WhiteBoardToolBarController.DissableTheToggleWhiteboardSocket();
                }
                else
                    WhiteBoardToolBarController.EnableTheToggleWhiteboardSocket();
                // bookTypeButtonScript must be set through SetBookTypeButtonScript before the
                // environment first changes.
                bookTypeButtonScript.ChangeToAnotherBookType(); //gets the bookTypeButtonScript from WhiteBoardToolBarController in the start together with FindLesson, so that we make sure it gets it at the begging of each task
            }
        }
    }

    internal static WhiteBoardToolBarController WhiteBoardToolBarController;
    static MyUIDropDown bookTypeButtonScript;
    internal static void SetBookTypeButtonScript(MyUIDropDown myUIDropDown)
    {
       bookTypeButtonScript =  myUIDropDown;
    }

    internal static PageManager pageManager;

    public static Canvas GameCanvas;

    /// <summary>
    /// Throws if moduleLogicArray has not been assigned.
    /// </summary>
    public static bool DoWeHaveThisTypeOfTask(Modules _targetModule)
    {
        for (int i = 0; i < moduleLogicArray.Length; i++)
        {
            if (moduleLogicArray[i].ReturnModuleType() == _targetModule)
            {
                return true;
            }
        }
        return false;
    }


    public static bool WeNeedShowAllOn()
    {
        for (int i = 0; i < moduleLogicArray.Length; i++)
        {
            // A lone ListenAndRead module never needs Show All; any exercise module (ordered after
            // Blank) does.
            if(moduleLogicArray.Length == 1 && moduleLogicArray[0].ReturnModuleType() == Modules.ListenAndRead)
            {
                return false;
            }
            if (moduleLogicArray[i].ReturnModuleType() > Modules.Blank)
            {
                return true;
            }
        }
        return false;
    }
}
