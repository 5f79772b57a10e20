// The settings panel of the UI scene, built in code with the fields and calls the editor would set.
using System.Linq;
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Settings
    {
        /// <summary>The settings canvas (opened by the "SettingsButton"), its controls, and the menu-music button.</summary>
        public static void AddSettingsPanel(Scenes.UIScene ui, Transform root)
        {
            // The component lookups assume the game master already carries a SettingsManager (and,
            // further down, a WhiteBoardToolBarController); without one the first member access
            // throws a NullReferenceException.
            var gmGo = ui.gameMaster.gameObject;
            var settings = gmGo.GetComponent<SettingsManager>();
            // Returns early once a panel has been built, so a second call adds no second canvas,
            // opener button or set of controls.
            if (settings.SettingsPanel != null) return;

            // The opener sits on the scene's root, not on the settings canvas, so it stays
            // clickable while that canvas is disabled. With centred anchors on a 1920×1080 layout,
            // (880, 480) puts it near the top-right corner.
            Button(root, "SettingsButton", new Vector2(880, 480), settings, "TurnOnSettings");
            // Sorting order 50 draws this canvas above canvases with a lower order. It is disabled
            // so the panel stays hidden until TurnOnSettings runs.
            var canvas = UI.Canvas("Settings_Canvas", 50);
            canvas.enabled = false;
            // The full-screen block panel is kept as a RectTransform on the manager.
            settings.BlockPanel = UI.Image("BlockPanel", canvas.transform, 1920, 1080).rectTransform;
            // Raycasts are turned off on the full-screen blocker and on the panel background, so
            // neither swallows clicks meant for the controls on them.
            settings.BlockPanel.GetComponent<Image>().raycastTarget = false;
            var panelImage = UI.Image("SettingsPanel", canvas.transform, 1000, 1000);
            panelImage.raycastTarget = false;
            var panel = panelImage.transform;
            settings.SettingsPanel = panel.gameObject;

            // tap-tap (0) or drag (1) for drag-and-drop exercises
            var tapTap = UI.Rect("TapTap", panel, 400, 60);
            // The panel is 1000 high and centred, so y 420 puts this row just under its top edge
            // at 500.
            tapTap.anchoredPosition = new Vector2(0, 420);
            settings.tapTapUIController = tapTap.gameObject.AddComponent<MultipleButtonController>();
            // The index from Select sets each button's x as -100 + 200·i: TapTapMode at -100 and
            // DragMode at 100. Each is 180 wide, which leaves a 20-unit gap between them.
            settings.tapTapUIController.buttons = new[] { "TapTapMode", "DragMode" }.Select((n, i) =>
            {
                var b = UI.Image(n, tapTap, 180, 60);
                b.rectTransform.anchoredPosition = new Vector2(-100 + 200 * i, 0);
                b.gameObject.AddComponent<MultipleButtonRequest>();
                return b;
            }).ToArray();
            // Only the first button is tinted, which marks tap-tap (index 0) as the initial
            // choice.
            settings.tapTapUIController.buttons[0].color = new Color(0.56f, 1, 0.33f);

            // The rows step down by 90 from y 330 to -120. Each slider call passes the minimum,
            // the maximum and the starting value; for example, scroll speed runs from 1 to 100 and
            // starts at 20.
            settings.WhiteboardToolbarToggleOnOff = Toggle(panel, "ToolbarMinimized", 330, IWBSettings.WhiteboardMenuMinimized, true);
            settings.scrollSpeedController = SliderControl(panel, "ScrollSpeed", 240, IWBSettings.ScrollSpeed, 1, 100, 20);
            settings.volumeController = SliderControl(panel, "Volume", 150, IWBSettings.Volume, 0, 100, 100);
            settings.pitchController = SliderControl(panel, "Pitch", 60, IWBSettings.Pitch, 50, 150, 100);
            settings.cursorSizeController = SliderControl(panel, "CursorSize", -30, IWBSettings.CursorSize, 20, 80, 20);
            settings.mainMusicToggle = Toggle(panel, "MenuMusic", -120, IWBSettings.MainMenuMusic, true);

            // cursor images: the index stored is the option's place among them
            var cursors = UI.Rect("CursorImages", panel, 900, 80);
            cursors.anchoredPosition = new Vector2(0, -210);
            // The six options step by 160 from x -400 to 400 (i = 5 gives -400 + 800). With their
            // 80-unit width they end at ±440, inside the 900-wide strip.
            for (int i = 0; i < 6; i++)
            {
                var option = UI.Image("Cursor" + i, cursors, 80, 80);
                option.rectTransform.anchoredPosition = new Vector2(-400 + 160 * i, 0);
                option.sprite = UI.Sprite("Cursor" + i);
                option.gameObject.AddComponent<Settings_SwapCursorImage>();
            }
            Scenes.Set(settings, "cursorImages", cursors.transform);
            // FindFirstObjectByType returns null when no CursorControllerUI is in the loaded
            // scenes, so the manager then receives null.
            Scenes.Set(settings, "CCUI", Object.FindFirstObjectByType<CursorControllerUI>());

            var music = UI.Image("MenuMusicButton", panel, 80, 80);
            music.rectTransform.anchoredPosition = new Vector2(300, -300);
            music.gameObject.AddComponent<UIEffect>();
            music.gameObject.AddComponent<MainMenuMusicButton>();

            Button(panel, "RestoreDefaults", new Vector2(-200, -420), settings, "RestoreDefaultValues");
            Button(panel, "CloseSettings", new Vector2(200, -420), settings, "TurnOffSettings");

            // the whiteboard toggle's arrow, turned by the toolbar setting
            var toolbar = gmGo.GetComponent<WhiteBoardToolBarController>();
            // Whiteboard.AddTools always adds this component, so when it has already run this
            // block is skipped and no second arrow or info bubble is created.
            if (toolbar.ToggleWhiteBoardbutton.GetComponent<MyUIToggleWhiteBoardButton>() == null)
            {
                var arrow = toolbar.ToggleWhiteBoardbutton.gameObject.AddComponent<MyUIToggleWhiteBoardButton>();
                arrow.whiteBoardToolBarController = toolbar;
                arrow.myButton = UI.Image("Arrow", toolbar.ToggleWhiteBoardbutton, 40, 40).gameObject;
                arrow.InfoBubble = UI.Rect("InfoBubble", toolbar.ToggleWhiteBoardbutton, 160, 40).gameObject;
                // The info bubble starts hidden.
                arrow.InfoBubble.SetActive(false);
            }
        }

        /// <summary>
        /// Builds a 160×60 image whose Button calls the named method on the target, chosen by its
        /// name string, when clicked.
        /// </summary>
        static void Button(Transform parent, string name, Vector2 at, Object target, string method)
        {
            var image = UI.Image(name, parent, 160, 60);
            image.rectTransform.anchoredPosition = at;
            image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(target, method);
        }

        /// <summary>A labelled on/off switch (the label is the switch's parent).</summary>
        static ToggleOnOff Toggle(Transform panel, string name, float y, IWBSettings setting, bool on)
        {
            var label = UI.Text(name, panel, name, 400, 60);
            label.rectTransform.anchoredPosition = new Vector2(0, y);
            label.raycastTarget = false;
            // The switch is a child of the label. The label is 400 wide, so its right edge is at
            // 200, and x 250 places the 80-wide switch from 210 to 290, just to the right of the
            // text.
            var image = UI.RawImage(name + "Switch", label.transform, 80, 40);
            image.rectTransform.anchoredPosition = new Vector2(250, 0);
            var toggle = image.gameObject.AddComponent<ToggleOnOff>();
            toggle.ToggleOn = UI.Texture("ToggleOn");
            toggle.ToggleOff = UI.Texture("ToggleOff");
            // Every switch receives its setting through the same field, whichever setting it
            // controls.
            toggle.whiteboardToolBarMinimizedSetting = setting;
            toggle.isToggled = on;
            // The starting texture is chosen from the same flag as isToggled, so the switch looks
            // the way its state says before anyone clicks it.
            image.texture = on ? toggle.ToggleOn : toggle.ToggleOff;
            return toggle;
        }

        /// <summary>A slider (child 0) with its value label (child 1's first child), reporting its value to the settings.</summary>
        static SliderController SliderControl(Transform panel, string name, float y, IWBSettings setting, float min, float max, float value)
        {
            // Creation order fixes the child indices the summary describes: the slider is created
            // first and the value holder second.
            var rt = UI.Rect(name, panel, 600, 60);
            rt.anchoredPosition = new Vector2(0, y);
            var control = rt.gameObject.AddComponent<SliderController>();
            control.ScrollSpeedSetting = setting;
            var slider = UI.Add<Slider>("Slider", rt, 400, 30);
            UI.Image("Background", slider.transform, 400, 30);
            var area = UI.Fill("HandleArea", slider.transform);
            // The handle lives in a stretched HandleArea and is also the slider's target graphic,
            // so it is the part that is tinted on hover and press.
            slider.handleRect = UI.Image("Handle", area, 20, 30).rectTransform;
            slider.targetGraphic = slider.handleRect.GetComponent<Image>();
            // The range is set before the value because a Slider clamps its value to the current
            // range. Setting 100 first would clamp it to the default maximum of 1.
            slider.minValue = min;
            slider.maxValue = max;
            // With whole numbers on, dragging yields only integers.
            slider.wholeNumbers = true;
            slider.value = value;
            // The listener is attached after the starting value is set, so that set-up assignment
            // does not call ValueChanged. The slider itself is passed as the listener's argument.
            slider.onValueChanged.AddPersistentListener(control, "ValueChanged", slider);
            var labelHolder = UI.Rect("Value", rt, 80, 60);
            labelHolder.anchoredPosition = new Vector2(260, 0);
            // The label shows the starting value as text (20 becomes "20") and is not otherwise
            // changed here.
            UI.Text("Label", labelHolder, value.ToString(), 80, 60);
            return control;
        }
    }
}
