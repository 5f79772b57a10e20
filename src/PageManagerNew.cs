/*
 * Holds per-scene inspector flags and references. Through CalibrateSceneSettings, it copies a
 * GameMaster's SettingsManager values onto the scroll view and onto all AudioSources found,
 * inactive ones included.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PageManagerNew : MonoBehaviour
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




    public void CalibrateSceneSettings(GameMaster theGameMaster)
    {

        SettingsManager settingsManager = theGameMaster.GetComponent<SettingsManager>();


        // The scroll target is taken from SceneDetails.pageManager rather than this component, and
        // GetChild(0) requires that rect to have a child. A scroll speed of 20 is skipped.
        if ((SceneDetails.pageManager.ScrollAreaRect != null) &&
            (settingsManager.scrollSpeed != 20) &&
            (SceneDetails.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>() != null))
        {
            SceneDetails.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().scrollSensitivity = settingsManager.scrollSpeed;
        }

        var Audios = Object.FindObjectsByType<AudioSource>(FindObjectsInactive.Include, FindObjectsSortMode.None).ToList();

        for (int i = 0; i < Audios.Count; i++)
        {
            if (settingsManager.volume != 100)
            {
                // Percent to fraction: volume 80 gives 0.8, and pitch is divided by 100 in the
                // same way unless it equals 10.
                Audios[i].volume = (float)settingsManager.volume / 100;

            }
            if (settingsManager.pitch != 10)
            {
                Audios[i].pitch = (float)settingsManager.pitch / 100;
            }
        }
    }
}
