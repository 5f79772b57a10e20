/*
 * Slides a keyboard panel on and off screen with LeanTween tweens of its anchored position and
 * remembers where it was last placed. That position is updated when the DraggablePanel2 found in
 * the scene reports a release or when the keyboard closes, and OpenKeyboard tweens back to it.
 */
using TMPro;
using UnityEngine;

public class KeyboardInputManager : MonoBehaviour
{
    public GameObject keyboardPanel;
    public TMP_InputField targetInput;
    [SerializeField] private RectTransform keyboardPanelRT;
    private Vector2 keyboardLastPos;
    private DraggablePanel2 draggablePanel;

    public void Start()
    {
        // Integer division: with a height of 1080 the start is (0, -374).
        keyboardLastPos = Vector2.down * (Screen.height / 2 - 166);
        draggablePanel = FindFirstObjectByType<DraggablePanel2>();
        draggablePanel.OnPanelReleased += HandleKeyboardPanelReleased;
    }

    public void OnDisable()
    {
        // Relies on Start having found and subscribed to the panel.
        draggablePanel.OnPanelReleased -= HandleKeyboardPanelReleased;
    }

    private void HandleKeyboardPanelReleased()
    {
        keyboardLastPos = keyboardPanelRT.anchoredPosition;
    }

    public void ShowKeyboard(TMP_InputField inputField)
    {
        OpenKeyboard();
    }

    public void CloseKeyboard()
    {
        if (keyboardPanelRT.gameObject.activeInHierarchy)
        {
            keyboardLastPos = keyboardPanelRT.anchoredPosition;
            Vector2 startPos = keyboardPanelRT.anchoredPosition;
            // Closing keeps y and moves x to -1700.
            Vector2 endPos = new Vector2(-1700, startPos.y);
            LeanTween.value(gameObject, (Vector2 val) => { keyboardPanelRT.anchoredPosition = val; }, startPos, endPos, 0.5f)
                     .setEase(LeanTweenType.easeInOutQuad);

            targetInput = null;
        }
    }

    public void OpenKeyboard()
    {
        if (keyboardPanelRT != null)
        {
            Vector2 startPos = keyboardPanelRT.anchoredPosition;

            LeanTween.value(gameObject, (Vector2 val) => { keyboardPanelRT.anchoredPosition = val; }, startPos, keyboardLastPos, 0.5f)
                     .setEase(LeanTweenType.easeInOutQuad);
        }
    }
}
