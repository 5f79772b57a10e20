using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// This script handles keyboard input in a Unity UI environment,
// managing text input for various UI fields, including shifting, 
// caps lock, and special keys (e.g., Space, Enter, Backspace).
public class KeyboardInput : MonoBehaviour
{
    [Header("All keyboard buttons")]
    public List<Button> keyboardButtons = new List<Button>();

    [Header("Reference to the active Input Field")]
    public TMP_InputField targetInput;

    public Image capsLockButtons;
    private bool capsLock = false;
    private bool tapShift = false;

    // Store the original letters so we can revert them
    private Dictionary<Button, string> originalButtonLetters = new Dictionary<Button, string>();

    void Start()
    {
        // Store each button's original letter
        foreach (Button button in keyboardButtons)
        {
            TMP_Text buttonText = button.GetComponentInChildren<TMP_Text>();
            // Only single-letter labels are tracked; digits and special keys keep their text.
            if (buttonText != null && buttonText.text.Length == 1 &&
                char.IsLetter(buttonText.text[0]))
            {
                originalButtonLetters[button] = buttonText.text.ToUpper();
            }
        }

        // Initialize the case flags
        capsLock = true;
        UpdateButtonsCase();
    }

    public void SetCurrentInput(TMP_InputField newInput)
    {
        targetInput = newInput;
    }

    // Called for any letter/digit button
    public void PressKey(string character)
    {
        if (targetInput == null) return;

        // Apply caps or shift
        character = (capsLock || tapShift) ? character.ToUpper() : character.ToLower();
        targetInput.text += character;
        MoveCursorToEnd();

        // If shift was just a quick tap, reset it
        if (tapShift)
        {
            tapShift = false;
        }
    }

    public void PressSpace()
    {
        AppendToActive(" ");
    }
    public void PressEnter()
    {
        AppendToActive("\n");
    }
    public void PressBackspace()
    {
        if (targetInput == null || targetInput.text.Length == 0)
            return;

        // Removes the last character, since the caret is always moved to the end.
        targetInput.text = targetInput.text.Substring(0, targetInput.text.Length - 1);
        MoveCursorToEnd();
    }
    public void PressDelete()
    {
        if (targetInput == null || targetInput.text.Length == 0)
            return;

        // Same effect as backspace: it also removes the last character.
        targetInput.text = targetInput.text.Substring(0, targetInput.text.Length - 1);
        MoveCursorToEnd();
    }
    private void AppendToActive(string str)
    {
        if (targetInput == null) return;
        targetInput.text += str;
        MoveCursorToEnd();
    }

    public void TapShift()
    {
        tapShift = true;
    }

    public void ToggleCapsLock()
    {
        capsLock = !capsLock;
        UpdateCapsLockButtonColor();
        UpdateButtonsCase();
    }

    private void UpdateButtonsCase()
    {
        foreach (var kvp in originalButtonLetters)
        {
            Button button = kvp.Key;
            string baseLetter = kvp.Value;

            TMP_Text buttonText = button.GetComponentInChildren<TMP_Text>();
            if (buttonText != null)
            {
                // Only the labels change; the typed case is decided again in PressKey.
                buttonText.text = (capsLock) ? baseLetter.ToUpper() : baseLetter.ToLower();
            }
        }
    }

    private void UpdateCapsLockButtonColor()
    {
        if (capsLockButtons == null) return;
        var cb = capsLockButtons.GetComponent<Image>();
        if (cb != null)
        {
            cb.color = (capsLock) ? new Color32(51, 229, 23, 255) : new Color32(133, 140, 131, 255);
        }
    }

    private void MoveCursorToEnd()
    {
        if (targetInput == null) return;

        // Move the caret to the end
        targetInput.caretPosition = targetInput.text.Length;
        // Refreshes the text mesh straight away so the caret is drawn at the new end this frame.
        targetInput.textComponent.ForceMeshUpdate();
    }
}
