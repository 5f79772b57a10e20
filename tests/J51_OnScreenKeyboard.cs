/*
 * Builds the reference keyboard scene on its own. Focusing the field slides the panel up, and its
 * keys type with caps lock and a one-shot shift. Once dragged, the panel closes off to the left
 * and reopens where it was dropped.
 */
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J51_OnScreenKeyboard
{
    [Fact]
    public void SelectingAFieldSlidesTheKeyboardInAndItsKeysTypeIntoTheField()
    {
        Host.Reset();
        Reference.KeyboardScene k = null;
        Host.Build(() => k = Reference.BuildKeyboard());
        Host.Frame();
        void Press(string key) => Host.Click(k.keys[key].gameObject);
        string Label(string key) => k.keys[key].GetComponentInChildren<TMP_Text>().text;

        Host.Click(k.field.gameObject);
        Host.RunSeconds(0.6f);
        // Open, the panel sits at y = -(540 - 166) = -374. The drag below adds (100, 50), giving
        // (100, -324).
        Assert.Equal(new Vector2(0, -(1080 / 2 - 166)), k.panel.anchoredPosition);
        Assert.Equal("A", Label("a"));  // caps lock starts on

        Press("h"); Press("Caps"); Press("i"); Press("Space"); Press("Shift"); Press("b"); Press("o"); Press("1"); Press("Backspace");
        Assert.Equal("a", Label("a"));
        Assert.Equal("Hi Bo", k.field.text);
        Assert.Equal(5, k.field.caretPosition);

        // dragged by its free corner, closed, and opened again where it was dropped
        Vector2 corner = Host.ScreenPointOf(k.panel.gameObject) + new Vector2(400, -130);
        Host.Drag(corner, corner + new Vector2(100, 50), 5);
        Vector2 dropped = k.panel.anchoredPosition;
        Assert.Equal(new Vector2(100, -324), dropped);
        Press("Close");
        Host.RunSeconds(0.6f);
        Assert.Equal(new Vector2(-1700, -324), k.panel.anchoredPosition);
        Host.Click(k.field.gameObject);
        Host.RunSeconds(0.6f);
        Assert.Equal(dropped, k.panel.anchoredPosition);
        Press("y");
        Assert.Equal("Hi Boy", k.field.text);
        Assert.Empty(Host.Exceptions);
    }
}
