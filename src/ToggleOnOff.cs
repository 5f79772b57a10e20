/*
 * Works as an on/off switch. Each pointer press flips the state, swaps the RawImage texture
 * between ToggleOn and ToggleOff, colours the parent's TMP_Text black or grey, and reports 1 or 0
 * to the SettingsManager for whiteboardToolBarMinimizedSetting. SetUp applies a stored value to
 * the visuals without reporting it back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ToggleOnOff : MonoBehaviour, IPointerDownHandler

{
    public Texture ToggleOff;
    public Texture ToggleOn;
    public bool isToggled;
    public IWBSettings whiteboardToolBarMinimizedSetting;
    private SettingsManager settingsManager;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stays 0 for off and becomes 1 only in the on branch.
        int toggleValue = 0;
        isToggled = !isToggled;
        if (isToggled)
        {

            GetComponent<RawImage>().texture = ToggleOn;
            transform.parent.GetComponent<TMP_Text>().color = Color.black;
            toggleValue = 1;
        }
        else
        {
            GetComponent<RawImage>().texture = ToggleOff;
            transform.parent.GetComponent<TMP_Text>().color = Color.grey;
        }
        // Found by the GameMaster tag on the first press and cached for later presses.
        if (settingsManager == null)
        {
            settingsManager = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<SettingsManager>();
        }
        settingsManager.ChangeInIWBSettings(whiteboardToolBarMinimizedSetting, toggleValue);
    }
    public void SetUp(int toggleValue)
    {
        // Only 0 counts as off; any other value, such as 2, sets the switch on.
        if (toggleValue == 0)
        {
            isToggled = false;
            GetComponent<RawImage>().texture = ToggleOff;
            transform.parent.GetComponent<TMP_Text>().color = Color.grey;
        }

        else
        {
            isToggled = true;

            GetComponent<RawImage>().texture = ToggleOn;
            transform.parent.GetComponent<TMP_Text>().color = Color.black;
        }


    }

}
