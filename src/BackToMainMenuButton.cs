/*
 * Hooks the attached Button so a click asks the first GameMaster found to load the main menu
 * scene, after the listener has removed itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackToMainMenuButton : MonoBehaviour
{
    private  Button BackToMainMenu;
    void Start()
    {
        BackToMainMenu=GetComponent<Button>(); 
        BackToMainMenu.onClick.AddListener(LoadTheAIMainMenu);
    }



     void LoadTheAIMainMenu()
    {
        // The listener is removed before loading, so any later click on this button does nothing.
        BackToMainMenu.onClick.RemoveListener(LoadTheAIMainMenu);
        FindFirstObjectByType<GameMaster>().LoadSceneByPath("Assets/Scenes/WHO/MainMenu.unity");
    }
}
