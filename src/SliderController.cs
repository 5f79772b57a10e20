/*
 * Copies a settings slider's value into the label under its second child and passes that value to
 * the SettingsManager on the GameMaster-tagged object, under the setting held in
 * ScrollSpeedSetting. SetUp writes a stored value into the first-child slider and its label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SliderController : MonoBehaviour
{

    public IWBSettings ScrollSpeedSetting = IWBSettings.ScrollSpeed;

    SettingsManager settingsManager;

    public string DisplayFormat = "00";

    public void ValueChanged(Slider slider)
    {
        // Zero is written as "0" instead of going through DisplayFormat, which with the default
        // "00" would give "00".
        if (slider.value != 0)
        {
            transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = slider.value.ToString(DisplayFormat);
        }
        else
        {
            transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = "0";
        }

        // The manager is found by tag once and then cached.
        if (settingsManager == null)
        {
            settingsManager = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<SettingsManager>();
        }
        settingsManager.ChangeInIWBSettings(ScrollSpeedSetting, slider.value);
    }

    public void SetUp(float scrollValue)
    {
        transform.GetChild(0).GetComponent<Slider>().value = scrollValue;
        transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = transform.GetChild(0).GetComponent<Slider>().value.ToString();
    }
}
