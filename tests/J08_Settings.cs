/*
 * Checks that settings changed on the home page are applied at once, saved to player prefs, reach
 * pages loaded later, come back on a new start and return to their defaults. The run changes drag
 * mode, the toolbar switch, four sliders, the cursor and the menu music, then reads back both the
 * live objects and the saved prefs. A second StartProgram on the same prefs path stands for a new
 * run, and RestoreDefaults then resets every value and saves it again.
 */
using System;
using System.IO;
using Coffee.UIEffects;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Navigation;

public class J08_Settings
{
    /// <summary>
    /// Clicks beside the centre of the slider's first child, (fraction - 0.5) * 400 pixels across:
    /// 0.5 hits the centre and 0.75 lands 100 pixels right of it, which the later asserts read as
    /// 75 on ScrollSpeed and 125 on Pitch.
    /// </summary>
    static void SetSlider(string name, float fraction) =>
        Host.Click(Host.ScreenPointOf(Find(name).transform.GetChild(0).gameObject) + new Vector2((fraction - 0.5f) * 400, 0));
    static float Slider(string name) => Find(name).GetComponentInChildren<Slider>().value;
    static string Label(string name) => Find(name).transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text;
    static bool On(string toggle) => Find(toggle + "Switch").GetComponent<ToggleOnOff>().isToggled;
    static SettingsManager Settings() => Scenes.UIObjects.gameMaster.GetComponent<SettingsManager>();
    static Vector2 Tools() => Scenes.UIObjects.gameMaster.buttonsSetUpController.whiteBoardPanelRect.anchoredPosition;
    static Vector3 Arrow() => Whiteboard.Objects.toggleTools.GetComponent<MyUIToggleWhiteBoardButton>().myButton.transform.eulerAngles;
    static void Open() { Host.Click(Find("SettingsButton")); Host.RunSeconds(0.7f); }

    [Fact]
    public void ChangesAreSavedAppliedToPagesRestoredOnStartAndResetToDefaults()
    {
        // A fresh folder under the temp path, named by a new GUID, keeps these prefs apart from
        // other runs; the second start below reads the same folder back.
        string prefs = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
        Scenes.RegisterBuildList(prefs);
        Assert.True(Scenes.StartProgram());
        Open();
        Assert.True(Find("Settings_Canvas").GetComponent<Canvas>().enabled);
        Host.Click(Find("DragMode"));
        Host.Click(Find("ToolbarMinimizedSwitch"));
        SetSlider("ScrollSpeed", 0.75f);
        SetSlider("Volume", 0.25f);
        SetSlider("Pitch", 0.75f);
        SetSlider("CursorSize", 0.5f);
        Host.Click(Find("Cursor2"));
        Host.Click(Find("MenuMusicButton"));
        Host.Click(Find("CloseSettings"));
        Host.RunSeconds(0.7f);

        var s = Settings();
        Assert.False(Find("Settings_Canvas").GetComponent<Canvas>().enabled);
        Assert.False(s.isTapTap);
        // The four sliders hold 75, 25, 125 and 50, and the menu music flag reads 0 after its
        // button was pressed once.
        Assert.Equal((75, 25, 125, 50, 0), (s.scrollSpeed, s.volume, s.pitch, s.cursorSize, s.MainMenuMusicIsOn));
        Assert.Equal("25", Label("Volume"));
        // The saved volume of 25 reaches the effects source as 0.25.
        Assert.Equal(0.25f, Scenes.UIObjects.fxSource.volume);
        Assert.Equal(new Vector2(50, 50), CursorControllerStatic.CCUI.cursorRect.sizeDelta);
        Assert.Equal("Cursor2", CursorControllerStatic.CCUI.cursorImage.sprite.name);
        Assert.False(Scenes.UIObjects.musicSource.isPlaying);
        Assert.Equal(1f, Find("MenuMusicButton").GetComponent<UIEffect>().effectFactor);
        // The prefs already hold the chosen drag mode as 1, the toolbar as not minimised and the
        // cursor index 2 that matches Cursor2.
        Assert.Equal((1, 0, 2), (PlayerPrefs.GetInt("TapTap"), PlayerPrefs.GetInt("WhiteboardToolBarMinimized"), PlayerPrefs.GetInt("CursorImageIndex")));

        // each page takes the scroll speed and pitch
        SceneDetails.TaskCount = 1;
        SceneDetails.TaskIndex = 1;
        Assert.True(Load(3));
        // The page's scroll rect takes the saved scroll speed of 75 as its sensitivity.
        Assert.Equal(75, Scenes.UIObjects.gameMaster.pageManager.ScrollAreaRect.GetComponentInChildren<ScrollRect>().scrollSensitivity);
        // A pitch of 125 reaches the effects source as 1.25.
        Assert.Equal(1.25f, Scenes.UIObjects.fxSource.pitch);
        Assert.Equal(Vector2.zero, Tools());  // not minimised, as chosen on the home page

        // a new run starts with the saved settings
        Scenes.RegisterBuildList(prefs);
        // Starting again on the same prefs path acts as a new run that must rebuild every control
        // from the saved values.
        Assert.True(Scenes.StartProgram());
        s = Settings();
        Assert.False(s.isTapTap);
        // The drag-mode selector shows button 1, the same value as the saved TapTap pref.
        Assert.Equal(1, s.tapTapUIController.selectedButton);
        Assert.Equal((75f, 25f, 125f, 50f), (Slider("ScrollSpeed"), Slider("Volume"), Slider("Pitch"), Slider("CursorSize")));
        Assert.Equal("25", Label("Volume"));
        Assert.Equal(0.25f, Scenes.UIObjects.fxSource.volume);
        Assert.Equal("Cursor2", CursorControllerStatic.CCUI.cursorImage.sprite.name);
        Assert.False(On("ToolbarMinimized") || On("MenuMusic"));
        Assert.Equal(1f, Find("MenuMusicButton").GetComponent<UIEffect>().effectFactor);
        Assert.False(Scenes.UIObjects.musicSource.isPlaying);
        Assert.True(Load(3));
        Assert.Equal(Vector2.zero, Tools());  // tools not minimised

        Open();
        // Restoring defaults applies them at once, with the settings canvas still open.
        Host.Click(Find("RestoreDefaults"));
        Assert.True(s.isTapTap);
        Assert.Equal(0, s.tapTapUIController.selectedButton);
        Assert.Equal((20f, 100f, 100f, 40f), (Slider("ScrollSpeed"), Slider("Volume"), Slider("Pitch"), Slider("CursorSize")));
        Assert.Equal(1f, Scenes.UIObjects.fxSource.volume);
        Assert.Equal("Cursor4", CursorControllerStatic.CCUI.cursorImage.sprite.name);
        Assert.True(On("ToolbarMinimized") && On("MenuMusic"));
        Assert.Equal((Vector2.down * 100, Vector3.zero), (Tools(), Arrow()));  // the shown tools are minimised, their arrow turned back
        // The defaults are saved as well: volume 100, menu music on, cursor index 4.
        Assert.Equal((0, 1, 100, 1, 4), (PlayerPrefs.GetInt("TapTap"), PlayerPrefs.GetInt("WhiteboardToolBarMinimized"), PlayerPrefs.GetInt("Volume"), PlayerPrefs.GetInt("MainMenuMusicIsOn"), PlayerPrefs.GetInt("CursorImageIndex")));
        Assert.True(Load(3));
        Assert.Equal(1f, Scenes.UIObjects.fxSource.pitch);  // the default pitch reaches the next page again
        Assert.Empty(Host.Exceptions);
    }
}
