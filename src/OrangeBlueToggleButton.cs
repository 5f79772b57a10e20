/*
 * A two-texture toggle: each pointer press flips isSelected and swaps between the blue and orange
 * textures.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class OrangeBlueToggleButton : MonoBehaviour, IPointerDownHandler
{
    public bool isSelected;
    public Texture bluePen;
    public Texture orangePen;
    public bool startBlank;
    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;
        if (!isSelected)
        {
            GetComponent<RawImage>().texture = bluePen;
        }
        else
        {
            GetComponent<RawImage>().texture = orangePen;
        }
    }
    /// <summary>
    /// Changes only the texture and leaves isSelected as it is, so callers reset that flag
    /// themselves.
    /// </summary>
    public void SetButtonColorToBlue()
    {
        GetComponent<RawImage>().texture = bluePen;
    }

    public void SetButtonColorToOrange()
    {
        GetComponent<RawImage>().texture = orangePen;
    }
}
