/*
 * Forwards every size change of this object's RectTransform to the slider script through
 * CanvasHasChanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DetectWindowChange : MonoBehaviour
{
    public SliderMovesRectTransformHorizontal sliderScript;
    public IEnumerator ResizeCanvasProcedure;

    protected void OnRectTransformDimensionsChange()
    {
      sliderScript.CanvasHasChanged();
    }
}
