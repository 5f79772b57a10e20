/*
 * List entry for VideoManagerMain: a press selects the video at this entry's sibling index and
 * bolds its label. Hovering swaps the image and label colours, and leaving restores the image
 * colour captured at Awake.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VideoManagerMainButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler , IPointerExitHandler
{
    public VideoManagerMain VideoManager;
    public Color highlightColor = new Color(0.32f, 0.66f, 0.18f, 1f);

    private RawImage myImage;
    private Color defaultColor;

    public void Awake()
    {
        myImage = GetComponent<RawImage>();
        defaultColor = myImage.color;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        VideoManager.VideoSelectionMade(transform.GetSiblingIndex());
        // Bolding after the selection call matters: VideoSelectionMade un-bolds the previous label
        // first, so this label ends up as the only bold one.
        transform.GetChild(0).GetComponent<TMP_Text>().fontStyle = FontStyles.Bold;
        ButtonActions.SilentlyToggle(UIButton.ShowVideo);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        myImage.color = highlightColor;
        transform.GetChild(0).GetComponent<TMP_Text>().color = Color.white;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        myImage.color = defaultColor;
        // Restores black rather than the label's earlier colour.
        transform.GetChild(0).GetComponent<TMP_Text>().color = Color.black;
    }

}
