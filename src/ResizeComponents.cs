/*
 * Shrinks a whole UI hierarchy once: every descendant's size is scaled by the multiplier, and
 * every text's font size is shifted by the difference between the new and old font sizes.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResizeComponents : MonoBehaviour
{

    public float multiplier = 0.6428F;
    public float newFontSize = 22.5F;
    public float oldFontSize = 35;

    public bool pressedOnce;
 
    public void Resize()
    {
        // The flag makes every later call do nothing, so the scaling is never applied twice.
        if (pressedOnce == false)
        {
            pressedOnce = true;
            ReturnLoop(transform); 
        }
    }

    //Will return every child of each component in the transform. 
    public void ReturnLoop(Transform theParent) 
    {

        for (int i = 0; i < theParent.childCount; i++)
        {
            if(theParent.GetChild(i).GetComponent<TMP_Text>())
            {
                // With the defaults each font shrinks by 12.5 points, so 35 becomes 22.5.
                theParent.GetChild(i).GetComponent<TMP_Text>().fontSize = theParent.GetChild(i).GetComponent<TMP_Text>().fontSize+(newFontSize-oldFontSize);
                if (!theParent.GetChild(i).GetComponent<ContentSizeFitter>())
                {
                    theParent.GetChild(i).GetComponent<RectTransform>().sizeDelta *= multiplier; 
                }
            }
            else
            {
                theParent.GetChild(i).GetComponent<RectTransform>().sizeDelta *= multiplier; 
            }
            // Recursion then reaches the children of each child, depth first.
            ReturnLoop(theParent.GetChild(i).transform);
        }
    }
}
