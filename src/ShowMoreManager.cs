/*
 * Lays out up to five RawImage slots with the current module's extra images inside a scrollable
 * container. InstantiateCanvas fetches the textures through SceneDetails.moduleLinks.
 * ApplyShowMoreImages then sizes and fills each slot and sizes the container against the viewport.
 * Last, the scrollbar is set to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowMoreManager : MonoBehaviour {
    public GameMaster gameMaster;
    public List<RawImage> rawImage = new List<RawImage>();
    public Scrollbar myScrollbar;

    private Texture[] showMoreImages;
    private float totalImageHeight;
    public RectTransform ShowMore_Container;

    /// <summary>
    /// Scales each texture's pixel size down slightly; a 1000 by 500 texture becomes a 972 by 486
    /// slot.
    /// </summary>
    private const float fitInFrameModifier = 0.972f;

    public void InstantiateCanvas() {
        showMoreImages = SceneDetails.moduleLinks.ReturnShowMore_Images();
        float width = 0.0f;
        float height = 0.0f;

        for (int i = 0; i < showMoreImages.Length; i++) {
            width += showMoreImages[i].width;
            height += showMoreImages[i].height;
        }

        ApplyShowMoreImages();

        // This overrides the scroll position ApplyShowMoreImages just restored.
        myScrollbar.value = 1.0f;

    }

    private void ApplyShowMoreImages() {
        float previousPosition = myScrollbar.value;

        totalImageHeight = 0.0f;
        for (int i = 0; i < showMoreImages.Length; i++) {
            rawImage[i].gameObject.SetActive(true);

            float w = showMoreImages[i].width * fitInFrameModifier;
            float h = showMoreImages[i].height * fitInFrameModifier;

            rawImage[i].GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
            rawImage[i].texture = showMoreImages[i];

            (rawImage[i].transform as RectTransform).anchoredPosition = new Vector2(0, -h);

            totalImageHeight += h;
        }

        // The viewport is the container's parent; its height decides whether the images are
        // centred or need scrolling.
        float viewportHeight = ShowMore_Container.transform.parent.GetComponent<RectTransform>().rect.height;

        if (totalImageHeight < viewportHeight) {
            // With a viewport of 1000 and images totalling 600, the first image drops 200 and the
            // container is 800 tall.
            rawImage[0].GetComponent<RectTransform>().anchoredPosition = (Vector2.down) * (viewportHeight - totalImageHeight) / 2.0f;
            ShowMore_Container.sizeDelta = new Vector2(0, totalImageHeight + (viewportHeight - totalImageHeight) / 2.0f);
        } else {
            ShowMore_Container.sizeDelta = new Vector2(0, totalImageHeight + 60.0f);
            rawImage[0].GetComponent<RectTransform>().anchoredPosition = Vector2.down * 50.0f;
        }

        myScrollbar.value = previousPosition;

        // Slots past the image count up to index 4 are hidden, so rawImage needs at least five
        // entries.
        for (int i = showMoreImages.Length; i < 5; i++) {
            rawImage[i].gameObject.SetActive(false);
        }
    }
}
