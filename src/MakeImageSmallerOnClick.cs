/*
 * Shrinks the object to 95% while it is pressed and flashes a message that fades out over three
 * seconds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class MakeImageSmallerOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public TMP_Text messageText;
    private void OnEnable()
    {
        messageText.alpha = 0;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        this.gameObject.GetComponent<RectTransform>().localScale = Vector3.one *0.95f;
        messageText.alpha = 1;
        // The zero-time crossfade to 1 resets any fade still running, so each press restarts the
        // full three-second fade.
        messageText.CrossFadeAlpha(1, 0, true);
        messageText.CrossFadeAlpha(0, 3, true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
    }

}
