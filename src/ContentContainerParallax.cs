/*
 * Moves each target container by this rect's x position scaled by that container's dampener entry,
 * giving a parallax shift when ChangeInScrollValue is called.
 */
using UnityEngine;

public class ContentContainerParallax : MonoBehaviour
{
    [SerializeField] RectTransform[] targetContainers;
    /// <summary>
    /// Must have at least as many entries as targetContainers, since it is indexed in the same
    /// loop.
    /// </summary>
    [SerializeField] float[] dampener;
    RectTransform thisRect;
    public bool moveVertical = true;

    /// <summary>
    /// The offset moves along Vector2.right by default, or along Vector2.up when moveVertical is
    /// false. In both cases it is driven by the x position.
    /// </summary>
    Vector2 modifier = Vector2.right;

    public void Awake()
    {
        thisRect = transform as RectTransform;
        if(!moveVertical)
        {
            modifier = Vector2.up;
        }
    }

    public void ChangeInScrollValue()
    {
        for(int i = 0; i < targetContainers.Length; i++)
        {
            print("moving");
            targetContainers[i].anchoredPosition = modifier * (thisRect.anchoredPosition.x * dampener[i]);
        }
    }

}
