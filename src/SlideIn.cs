/*
 * On wake, bounces the RectTransform's x position to 0 over 0.8 seconds.
 */
using UnityEngine;

public class SlideIn : MonoBehaviour
{


    public void Awake()
    {
        LeanTween.moveX(transform as RectTransform, 0, 0.8f).setEaseOutBounce();

    }
}
