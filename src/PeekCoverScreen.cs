/*
 * Places four masking rectangles around a peek panel and fades them out or makes them opaque with
 * LeanTween.
 */
using UnityEngine;
using UnityEngine.UI;

public class PeekCoverScreen : MonoBehaviour
{
    public RectTransform PeekPanel;
    public RectTransform TOP;
    public RectTransform RIGHT;
    public RectTransform BOTTOM;
    public RectTransform LEFT;

    public void CoverNonPeekArea()
    {
        // Each mask is offset by half the panel's size. A 400 by 200 panel puts TOP at (0, 100),
        // BOTTOM at (0, -100), RIGHT at (200, 0) and LEFT at (-200, 0), each with a large fixed
        // size.
        TOP.anchoredPosition = Vector2.up * PeekPanel.rect.height / 2;
        BOTTOM.anchoredPosition = Vector2.down * PeekPanel.rect.height / 2;
        RIGHT.anchoredPosition = Vector2.right * PeekPanel.rect.width / 2;
        LEFT.anchoredPosition = Vector2.left * PeekPanel.rect.width / 2;
        TOP.sizeDelta = Vector2.one * 3000;
        BOTTOM.sizeDelta = Vector2.one * 3000;
        RIGHT.sizeDelta = Vector2.one * 1900;
        LEFT.sizeDelta = Vector2.one * 1900;
    }

   public void MakeHidingAreaSeeThrough()
    {
        LeanTween.alpha(TOP, 0, 0.3f).setEaseInCubic();
        LeanTween.alpha(BOTTOM, 0, 0.3f).setEaseInCubic();
        LeanTween.alpha(LEFT, 0, 0.3f).setEaseInCubic();
        LeanTween.alpha(RIGHT, 0, 0.3f).setEaseInCubic();
    }

    public void MakeHidingAreaSolid()
    {
        // A zero duration sets full opacity at once instead of fading.
        LeanTween.alpha(TOP, 1, 0f);
        LeanTween.alpha(BOTTOM, 1, 0f);
        LeanTween.alpha(LEFT, 1, 0f);
        LeanTween.alpha(RIGHT, 1, 0f);
    }
}
