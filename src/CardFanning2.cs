/*
 * Hover effect for a group of pages. Entering starts a coroutine that enlarges the text, fades in
 * the glow, stretches Oral when it is set and fans the pages out one after another. Exiting stops
 * that coroutine and sends everything back. Awake records each page's anchoredPosition as its
 * resting point, and tween ids go into leanTweenIDs so every new event cancels the ones still
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardFanning2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private LeanTweenType easeType = LeanTweenType.easeOutBounce;
    private LeanTweenType easeType2 = LeanTweenType.clamp;
    public GameObject[] Pages;
    public GameObject Oral;
    public GameObject Text;
    public RectTransform Glow;
    /// <summary>
    /// Holds two resting positions, one per page, filled in Awake.
    /// </summary>
    private Vector3[] startingPositions = new Vector3[2];
    public List<int> leanTweenIDs = new List<int>();

    IEnumerator DisplayCoroutine;

    public void Awake()
    {
        for (int i = 0; i < Pages.Length; i++)
        {
            startingPositions[i] = Pages[i].GetComponent<RectTransform>().anchoredPosition;
        }
    }

    public IEnumerator Display_coroutine()
    {
        if (Oral != null)
        {
            leanTweenIDs.Add(LeanTween.scaleX(Oral, 1.05f, 1.2f).setEase(easeType2).id);
        }
        leanTweenIDs.Add(LeanTween.scale(Text, new Vector3(1.2f, 1.25f, 1), 0.3f).setEase(easeType).id);
        leanTweenIDs.Add(LeanTween.alpha(Glow, 1, 0.3f).id);

        for (int i = 0; i < Pages.Length; i++)
        {
            leanTweenIDs.Add(LeanTween.scale(Pages[i], Vector3.one * 1.1f, 0.3f).setEase(easeType).id);
            // Moves the page 20 % further from its parent's origin: a page resting at (50, 20)
            // goes to (60, 24).
            leanTweenIDs.Add(LeanTween.moveLocal(Pages[i], startingPositions[i] * 1.2f, 0.3f).setEase(easeType).id);
            // Pages start 0.2 s apart, so a pointer exit during this wait means later pages are
            // never moved out.
            yield return new WaitForSeconds(0.2f);
        }
        yield return null;
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        if (DisplayCoroutine != null)
        {
            // Stopping the coroutine first keeps it from adding tweens after the cancel loop
            // below.
            StopCoroutine(DisplayCoroutine);
        }
        for (int i = 0; i < leanTweenIDs.Count; i++)
        {
            LeanTween.cancel(leanTweenIDs[i]);
        }
        leanTweenIDs.Clear();
        for (int i = 0; i < Pages.Length; i++)
        {
            leanTweenIDs.Add(LeanTween.scale(Pages[i], Vector3.one, 0.2f).setEase(easeType2).id);
            leanTweenIDs.Add(LeanTween.moveLocal(Pages[i], startingPositions[i], 0.3f).setEase(easeType2).id);
        }
        if (Oral != null)
        {
            leanTweenIDs.Add(LeanTween.scaleX(Oral, 1, 1.2f).setEase(easeType2).id);
        }
        leanTweenIDs.Add(LeanTween.scale(Text, Vector3.one, 0.2f).setEase(easeType).id);
        leanTweenIDs.Add(LeanTween.alpha(Glow, 0, 0.2f).id);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        for (int i = 0; i < leanTweenIDs.Count; i++)
        {
            LeanTween.cancel(leanTweenIDs[i]);
        }
        leanTweenIDs.Clear();

        DisplayCoroutine = Display_coroutine();
        StartCoroutine(DisplayCoroutine);
    }
}
