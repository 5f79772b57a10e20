/*
 * Toggles karaoke mode on each press. It punch-scales both children and fades child 0. Child 1's
 * Image shows karaokeOn or karaokeOff, and ListenAndReadLogic.SwitchTrack receives the new state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KaraokeButton : MonoBehaviour, IPointerDownHandler
{
    public bool karaokeIsOn;
    public ListenAndReadLogic logic;

    public Sprite karaokeOn;
    public Sprite karaokeOff;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The state flips first, so the sprite and SwitchTrack both use the new value.
        karaokeIsOn = !karaokeIsOn;
        LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one * 0.8f, 0.3f).setEasePunch();
        LeanTween.scale(transform.GetChild(0).gameObject, Vector3.one * 0.9f, 0.3f).setEasePunch();
        LeanTween.alpha(transform.GetChild(0).gameObject.transform as RectTransform, 1f, 0.3f).setEasePunch();

        if (karaokeIsOn)
        {
            transform.GetChild(1).GetComponent<Image>().sprite = karaokeOn;
        }
        else
        {
            transform.GetChild(1).GetComponent<Image>().sprite = karaokeOff;
        }


        logic.SwitchTrack(karaokeIsOn);
    }
}
