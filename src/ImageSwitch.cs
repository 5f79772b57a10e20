/*
 * Cycles an Image through mySprites, one step per ChangeImage call, wrapping back to the first
 * sprite after the last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ImageSwitch : MonoBehaviour
{
    public Image myImage;
    public List<Sprite> mySprites = new List<Sprite>();
    private int counter = 0;
    
    void Start()
    {
        myImage = GetComponent<Image>();
    }

    public void ChangeImage()
    {
        counter++;
        // With three sprites, successive calls show indices 1, 2, 0, 1 because counter starts at
        // 0.
        if (counter > mySprites.Count - 1)
        {
            counter = 0;
        }
        myImage.sprite = mySprites[counter];
    }
}
