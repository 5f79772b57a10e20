/*
 * Carries per-scene inspector settings. When CalibrateSceneSettings is called with a GameMaster,
 * it applies that object's SettingsManager values to scrolling and to every AudioSource found,
 * active or not.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PageManager : MonoBehaviour
{
    public bool showWordSearch = false;
    public bool showWordList = false;
    public GameObject ModuleOfTask;
    public GameObject DrawAreaScrolable;
    public GameObject GameCanvasScrollBar;
    public RectTransform ScrollAreaRect;



    public bool IsTask = true;
    public bool ShowToolBars = true;

    public bool enableUIBar = true;
    public bool enableWhiteboardBar = true;

    public string GoUpCaption = string.Empty;




    public void CalibrateSceneSettings(GameMaster theGameMaster)
    {

        SettingsManager settingsManager = theGameMaster.GetComponent<SettingsManager>();


        // Reads the ScrollAreaRect of SceneDetails.pageManager, not this instance's. Its first
        // child must exist and hold the ScrollRect, and a speed of 20 leaves sensitivity
        // untouched.
        if ((SceneDetails.pageManager.ScrollAreaRect != null) &&
            (settingsManager.scrollSpeed != 20) &&
            (SceneDetails.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>() != null))
        {
            SceneDetails.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().scrollSensitivity = settingsManager.scrollSpeed;
        }

        var Audios = Object.FindObjectsByType<AudioSource>(FindObjectsInactive.Include, FindObjectsSortMode.None).ToList();

        for (int i = 0; i < Audios.Count; i++)
        {
            // Volume is stored as a percentage, so 50 becomes 0.5; a volume of 100 or a pitch of
            // 10 leaves the sources as they are.
            if (settingsManager.volume != 100)
            {
                Audios[i].volume = (float)settingsManager.volume / 100;

            }
            if (settingsManager.pitch != 10)
            {
                Audios[i].pitch = (float)settingsManager.pitch/100;
            }
        }
    }

}
