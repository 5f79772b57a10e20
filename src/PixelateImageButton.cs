/*
 * Toggles an image between pixelated and clear on each press by tweening the UIEffect's effect
 * factor to 1 or to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PixelateImageButton : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    bool isTheImagePixelated = true;
    [SerializeField]
    private float timeTransition = 0.6f;
    public void OnPointerDown(PointerEventData eventData)
    {
        print("fsdfd");
        isTheImagePixelated = !isTheImagePixelated;
        // Cancelling first lets a new press reverse an unfinished transition. The new tween starts
        // from the current factor instead of jumping.
        LeanTween.cancel(this.gameObject);
        if (isTheImagePixelated)
        {
            LeanTween.value(this.gameObject, GetComponent<Coffee.UIEffects.UIEffect>().effectFactor, 1f, timeTransition).setOnUpdate((float val) =>
            {
                GetComponent<Coffee.UIEffects.UIEffect>().effectFactor = val;
            }).setEaseInCubic();
        }
        else
        {
            LeanTween.value(this.gameObject, GetComponent<Coffee.UIEffects.UIEffect>().effectFactor, 0f, timeTransition).setOnUpdate(delegate (float val)
            {
                GetComponent<Coffee.UIEffects.UIEffect>().effectFactor = val;
            }).setEaseInCubic();
        }

    }
}
