/*
 * Flips isSelected on each pointer press and shows spriteOn or spriteOff to match. OnPointerEnter
 * and OnPointerExit scale the object to 1.1 and back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonSelected : MonoBehaviour, IPointerDownHandler
{

    public bool isSelected;
    public Image myImage;
    public Sprite spriteOn;
    public Sprite spriteOff;

    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;
        SwitchImage();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1.1f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }



    /// <summary>
    /// Can be called after setting isSelected from code, to bring the sprite in line.
    /// </summary>
    public void SwitchImage()
    {
        if(isSelected)
        {
            myImage.sprite = spriteOn;
        }
        else
        {
            myImage.sprite = spriteOff;
        }
    }
}
