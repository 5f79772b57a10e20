/*
 * Toggles main-menu music on press and shows its state with a greyscale effect, saving the choice
 * through the SettingsManager on the GameMaster-tagged object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Coffee.UIEffects;

public class MainMenuMusicButton : MonoBehaviour, IPointerDownHandler
{
    UIEffect greyscaleEffect;
    SettingsManager settingsManager;
    public void Awake()
    {
        greyscaleEffect = GetComponent<UIEffect>();

        settingsManager = GameObject.FindWithTag("GameMaster").GetComponent<SettingsManager>();
        // A stored 0 means music is off, so the button starts fully greyed.
        if(settingsManager.MainMenuMusicIsOn == 0)
        {
            //Disabled
            greyscaleEffect.effectFactor = 1f;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The toggle follows whether music is actually playing, not the stored setting;
        // effectFactor 1 is full greyscale and 0 is none.
        if (SoundManager_static.isMusicPlaying)
        {
            SoundManager_static.StopMusic();
            greyscaleEffect.effectFactor = 1f;
            settingsManager.ChangeInIWBSettings(IWBSettings.MainMenuMusic, 0);
        }
        else
        {
            SoundManager_static.PlayMusic(0);
            greyscaleEffect.effectFactor = 0.0f;
            settingsManager.ChangeInIWBSettings(IWBSettings.MainMenuMusic, 1);
        }
    }

}
