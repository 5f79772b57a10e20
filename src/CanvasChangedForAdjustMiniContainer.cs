/*
 * Forwards each size change of this RectTransform to adjustMiniContainer.SizeChanged.
 */
using UnityEngine;

public class CanvasChangedForAdjustMiniContainer : MonoBehaviour
{
    public AdjustMiniContainer adjustMiniContainer;

    protected void OnRectTransformDimensionsChange()
    {
        adjustMiniContainer.SizeChanged();
    }
}
