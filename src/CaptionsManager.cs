/*
 * Sizes a captions panel to the captions image from SceneDetails.moduleLinks and moves it to its
 * starting scroll position. InstantiateCanvas first calls ResizeScrollArea, which sets the image,
 * container and scroll area sizes, and then positions the container from the sizes just set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaptionsManager : MonoBehaviour
{

    public GameMaster gameMaster;

    public RawImage imageLocation;
    public RectTransform blueFrame;
    public Scrollbar myScrollbar;
    public RectTransform Captions_Container;
    public RectTransform scrollableRect;
    public RectTransform scrollArea;
    /// <summary>
    /// The share of canvas height the scroll area may take before it stops growing with the image.
    /// </summary>
    public float CanvasToScrollareaHeightRatio = 0.7f;

    public void InstantiateCanvas()
    {
        ResizeScrollArea();

        // With a 600 px image the container is 607 high; if scrollableRect is 400 high, vpos is
        // 207 and the container sits at y = -207.
        float vpos = Captions_Container.rect.height - scrollableRect.rect.height;

        Captions_Container.anchoredPosition = new Vector2(-5.5f, -vpos);
    }


    public void ResizeScrollArea()
    {
        Texture imageTexture = SceneDetails.moduleLinks.ReturnCaptions_Image();

        //setting the size to the background container

        imageLocation.texture = imageTexture;
        float xwidth = imageTexture.width;
        float yheight = imageTexture.height;
        imageLocation.GetComponent<RectTransform>().sizeDelta = new Vector2(xwidth, yheight);
        Captions_Container.sizeDelta = new Vector2(xwidth, yheight + 7);
        // The left edge depends on the image width: an 800 px image gives 1920 - 800 - 60 = 1060.
        scrollableRect.offsetMin = new Vector2(1920 - xwidth - 60, scrollableRect.offsetMin.y);

        RectTransform canvas = GetComponent<RectTransform>();

        // On a 1080 canvas with ratio 0.7 the limit is 756: a 900 px image gives offsetMax.y =
        // -0.3 * 1080 = -324, while a 600 px image takes the else branch, giving -1080 + 600 + 50
        // = -430.
        if (yheight > canvas.rect.height * CanvasToScrollareaHeightRatio)
        {
            scrollArea.offsetMax = new Vector2(scrollArea.offsetMax.x, -((1 - CanvasToScrollareaHeightRatio) * canvas.rect.height));
        }
        else
        {
            scrollArea.offsetMax = new Vector2(scrollArea.offsetMax.x, (-canvas.rect.height + yheight + 50)); // 50 is 8 (Captions_Container offsetMin) + 14 (celationContainer offsetmin) + 7 ( bluecanvas offsetmin) + image spcing dif + basescrollbar Y offestMin)
        }
    }
}
