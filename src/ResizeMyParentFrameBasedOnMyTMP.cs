using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(TMP_Text))]

public class ResizeMyParentFrameBasedOnMyTMP : MonoBehaviour
{
    //This script was made to fulfill the need to resize the frames of inputfields based on the size of it's corresponding TMP, which may grow, shrink, wrap bases on
    //two fronts, there is the need for additional layers, which will also resize the corresponding frame plates, and the need for less content which in the other hand will shrink everything.
    //Additionally, this script was made with the action of "while writing" in mind with every added character requiring a frame resize.
    //While the script's execution maybe unfortunatetly clamsy in the sense that we require several coroutine cycles, I think that the benefit of the multiple frames being used right away
    //Is worth it.

    public Vector2 FrameOffset;
    public bool UseLeanTween = true;
    public int MinHeight = 100; 

    private TMP_Text myTMP;
    private RectTransform parentRect;
    private RectTransform myTMPRect;
    private bool variablesCalculated;
    /// <summary>
    /// Fires on every size change of the text, for example on each typed character, and each one
    /// starts a separate resize.
    /// </summary>
    private void OnRectTransformDimensionsChange()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ResizeFrame());
        }
    }

    IEnumerator ResizeFrame()
    {
        if (!variablesCalculated)
        {
            CalculateVariables();
        }

        // Waits several frames so the ContentSizeFitter has applied the new text size before it is
        // read.
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        Debug.Log(gameObject.name);
        Vector2 desiredSize = myTMPRect.sizeDelta + FrameOffset;

        // The frame never goes below MinHeight, even when the text is empty.
        if (desiredSize.y < MinHeight)
        {
            desiredSize.y = MinHeight;
        }

        if (UseLeanTween)
        {
            LeanTween.size(parentRect, desiredSize, 0.3f);
        }
        else
        {
            parentRect.sizeDelta = desiredSize;
        }
    }

    void CalculateVariables()
    {
        myTMP = GetComponent<TMP_Text>();
        myTMPRect = transform as RectTransform;
        parentRect = transform.parent as RectTransform;
    }
}
