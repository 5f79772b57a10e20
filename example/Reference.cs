// Reference material and class tools built in code as the editor would have saved them: word list,
// word search, grammar reference and show-more pop-ups, irregular verbs table, class banners, class
// input table, on-screen keyboard.
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Reference
    {
        static Button Key(string name, Transform parent, string label, Vector2 at, Object target, string method, object argument = null)
        {
            var image = UI.Image(name, parent, 60, 60);
            image.rectTransform.anchoredPosition = at;
            var button = image.gameObject.AddComponent<Button>();
            if (argument == null) button.onClick.AddPersistentListener(target, method);
            else button.onClick.AddPersistentListener(target, method, argument);
            UI.Text("Label", image.transform, label, 60, 60).raycastTarget = false;
            return button;
        }

        /// <summary>A text box in the UI scene and the on-screen keyboard it opens; the keyboard waits off screen.</summary>
        public sealed class KeyboardScene { public TMP_InputField field; public KeyboardInput keyboard; public RectTransform panel; public Dictionary<string, Button> keys = new Dictionary<string, Button>(); }

        public static KeyboardScene BuildKeyboard()
        {
            var k = new KeyboardScene();
            if (EventSystem.current == null) UI.Node("EventSystem").AddComponent<EventSystem>();
            var root = UI.Canvas("Keyboard_Canvas", 40).transform;
            var manager = root.gameObject.AddComponent<KeyboardInputManager>();
            k.field = UI.Add<TMP_InputField>("AnswerField", root, 400, 60);
            UI.Image("Background", k.field.transform, 400, 60);
            k.field.textComponent = UI.Text("Text", k.field.transform, "", 400, 60);
            k.field.textComponent.raycastTarget = false;
            k.field.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 300);

            k.panel = UI.Image("KeyboardPanel", root, 900, 300).rectTransform;
            k.panel.anchoredPosition = new Vector2(-1700, -374);
            k.panel.gameObject.AddComponent<DraggablePanel2>();
            var keyboard = k.keyboard = k.panel.gameObject.AddComponent<KeyboardInput>();
            manager.keyboardPanel = k.panel.gameObject;
            Scenes.Set(manager, "keyboardPanelRT", k.panel);
            string letters = "abhioy";
            for (int i = 0; i < letters.Length; i++)
            {
                string c = letters[i].ToString();
                keyboard.keyboardButtons.Add(k.keys[c] = Key("Key_" + c, k.panel, c, new Vector2(-400 + 70 * i, 100), keyboard, "PressKey", c));
            }
            k.keys["1"] = Key("Key_1", k.panel, "1", new Vector2(20, 100), keyboard, "PressKey", "1");
            keyboard.keyboardButtons.Add(k.keys["1"]);
            k.keys["Space"] = Key("Space", k.panel, "", new Vector2(-400, 20), keyboard, "PressSpace");
            k.keys["Backspace"] = Key("Backspace", k.panel, "<-", new Vector2(-330, 20), keyboard, "PressBackspace");
            k.keys["Shift"] = Key("Shift", k.panel, "Shift", new Vector2(-260, 20), keyboard, "TapShift");
            k.keys["Caps"] = Key("CapsLock", k.panel, "Caps", new Vector2(-190, 20), keyboard, "ToggleCapsLock");
            keyboard.capsLockButtons = k.keys["Caps"].GetComponent<Image>();
            k.keys["Close"] = Key("Close", k.panel, "X", new Vector2(400, 100), manager, "CloseKeyboard");

            k.field.onSelect.AddPersistentListener(keyboard, "SetCurrentInput", k.field);
            k.field.onSelect.AddPersistentListener(manager, "ShowKeyboard", k.field);
            return k;
        }
    }
}
