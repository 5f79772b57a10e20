/*
 * Keeps one of several image buttons highlighted and reports a new choice for thisSettings to
 * SettingsManager. SetUp changes only the highlight and does not report, while ButtonPressed
 * reports and ignores a press on the button already chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultipleButtonController : MonoBehaviour
{
    public Image[] buttons;
    public IWBSettings thisSettings = IWBSettings.DragAndDropisTapTap;
    public int selectedButton = 0; //0 -> tap tap, 1 -> tume kai sury
    private Color selectedColor = new Color(0.56f, 1, 0.33f);

    private SettingsManager settingsManager;

    public void ButtonPressed(int buttonID)
    {
        if (buttonID != selectedButton)
        {
            // The old highlight is cleared before the new one is set, so only one button is ever
            // green.
            buttons[selectedButton].color = Color.white;
            buttons[buttonID].color = selectedColor;
            selectedButton = buttonID;
            if (settingsManager == null)
            {
                // SettingsManager is found by the GameMaster tag on first use and then kept.
                settingsManager = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<SettingsManager>();
            }
            settingsManager.ChangeInIWBSettings(thisSettings, buttonID);
        }
    }

    public void SetUp(int buttonID)
    {
        buttons[selectedButton].color = Color.white;
        buttons[buttonID].color = selectedColor;
        selectedButton = buttonID;
    }
}
