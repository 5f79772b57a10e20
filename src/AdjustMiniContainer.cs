using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small layout container that lays its children out again when the canvas around it changes
/// size.
/// </summary>
public class AdjustMiniContainer : MonoBehaviour
{
    public void SizeChanged()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
    }
}
