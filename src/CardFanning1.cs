/*
 * Hover effect for a card. On pointer enter the page and text grow and the glow fades in over 0.3
 * s; on exit they return to normal over 0.2 s. Every tween id is kept in leanTweenIDs, so each
 * event can cancel tweens that are still running before it starts its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardFanning1 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public LeanTweenType easeType = LeanTweenType.easeInBounce;
    public GameObject Page;
    public GameObject Text;
    public RectTransform Glow;
    public List<int> leanTweenIDs = new List<int>();

    public bool mouseEntered = false;

    public void EmptyList()
    {
        leanTweenIDs.Clear();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        for (int i = 0; i < leanTweenIDs.Count; i++)
        {
            LeanTween.cancel(leanTweenIDs[i]);
        }
        leanTweenIDs.Clear();

        leanTweenIDs.Add(LeanTween.scale(Page, Vector3.one * 1.1f, 0.3f).setEase(easeType).id);
        leanTweenIDs.Add(LeanTween.scale(Text, new Vector3(1.2f, 1.25f, 1), 0.3f).setEase(easeType).id);
        leanTweenIDs.Add(LeanTween.alpha(Glow, 1, 0.3f).id);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        for (int i = 0; i < leanTweenIDs.Count; i++)
        {
            LeanTween.cancel(leanTweenIDs[i]);
        }
        leanTweenIDs.Clear();

        leanTweenIDs.Add(LeanTween.scale(Page, Vector3.one, 0.2f).setEase(easeType).id);
        leanTweenIDs.Add(LeanTween.scale(Text, Vector3.one, 0.2f).setEase(easeType).id);
        // Clears the list once the glow has faded out; each pointer event also clears it before
        // adding new ids.
        leanTweenIDs.Add(LeanTween.alpha(Glow, 0, 0.2f).setOnComplete(EmptyList).id);
    }
}
