/*
 * Acts as a step button for a scrollbar. Each press moves the scrollbar value up or down by a
 * fixed pixel distance, expressed as a fraction of the content height and clamped to 0–1. Hovering
 * swaps the RawImage to the selected texture and enlarges the button slightly, and leaving
 * restores both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class SliderButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler

{
    public Scrollbar myScrollBar;
    public RectTransform Content_container;
    public bool AddToValue = true;
    public RectTransform zoomImage;
    public float multiplier = 1.04f;
    public int divider = 50;
    RawImage myRawImage;
    public Texture normalTexture;
    public Texture selectedTexture;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (zoomImage == null)
        {
            zoomImage = GameObject.Find("Game_canvas").transform.GetChild(0).GetComponent<RectTransform>();
        }
        // divider is the distance in content units moved per press. With divider 50 and content
        // 1000 high, each press moves the value by 0.05. A zero-height content gives an infinite
        // step, which the clamp turns into a jump to an end.
        var divmodifier = divider / Content_container.rect.height;
        Debug.Log(divmodifier);
        if (AddToValue)
        {
            myScrollBar.value += divmodifier;
            if (myScrollBar.value > 1) myScrollBar.value = 1;
        }
        else
        {
            myScrollBar.value -= divmodifier;
            if (myScrollBar.value < 0) myScrollBar.value = 0;
        }

    }
    public void OnPointerEnter(PointerEventData eventData)
    {

        // The RawImage is fetched on first hover and cached for later enter and exit events.
        if (myRawImage == null)
        {
            myRawImage = GetComponent<RawImage>();
        }
        myRawImage.texture = selectedTexture;
        transform.localScale = Vector3.one * multiplier;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (myRawImage == null)
        {
            myRawImage = GetComponent<RawImage>();
        }
        myRawImage.texture = normalTexture;
        transform.localScale = Vector3.one;
    }
}
