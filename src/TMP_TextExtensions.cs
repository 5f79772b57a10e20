using TMPro;

/// <summary>
/// LeanTween fade for TextMesh Pro texts, in the style of CanvasGroup.LeanAlpha. The tween is on
/// the text's GameObject, so LeanTween.cancel on that object stops it.
/// </summary>
public static class TMP_TextExtensions
{
    public static LTDescr LeanAlphaText(this TMP_Text text, float to, float time)
    {
        return LeanTween.value(text.gameObject, text.alpha, to, time).setOnUpdate((float value) => text.alpha = value);
    }
}
