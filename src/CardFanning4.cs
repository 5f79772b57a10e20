/*
 * Hover effect that fans four pages upward and sideways. Entering starts a coroutine that
 * stretches Oral, enlarges the text, fades in the glow and then moves the pages one by one.
 * Exiting stops the coroutine, cancels the tracked tweens and returns every page to the position
 * Awake recorded. leanTweenIDs ties the two events together so neither leaves the other's tweens
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardFanning4 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private LeanTweenType easeType = LeanTweenType.easeOutBounce;
    private LeanTweenType easeType2 = LeanTweenType.clamp;
    public GameObject[] Pages;
    public GameObject Oral;
    public GameObject Text;
    public RectTransform Glow;
    /// <summary>
    /// Four resting positions, one per page, taken from anchoredPosition in Awake.
    /// </summary>
    private Vector3[] startingPositions = new Vector3[4];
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
        leanTweenIDs.Add(LeanTween.scaleX(Oral, 1.05f, 1.2f).setEase(easeType2).id);
        leanTweenIDs.Add(LeanTween.scale(Text, Vector3.one * 1.25f, 0.5f).setEase(easeType2).id);
        leanTweenIDs.Add(LeanTween.alpha(Glow, 1, 0.5f).id);

        for (int i = 0; i < Pages.Length; i++)
        {
            leanTweenIDs.Add(LeanTween.moveLocalY(Pages[i], startingPositions[i].y + 22f, 0.5f).setEase(easeType).id);
            // Spreads the pages around index 2: for indices 0 to 3 the x offsets are -20, -10, 0
            // and +10, while every page also rises 22.
            leanTweenIDs.Add(LeanTween.moveLocalX(Pages[i], startingPositions[i].x + 10 * (i - 2), 0.5f).setEase(easeType).id);
            leanTweenIDs.Add(LeanTween.scale(Pages[i], Vector3.one * 1.05f, 0.5f).setEase(easeType).id);

            // Pages start 0.2 s apart, so the whole fan takes about 0.6 s to start and 1.1 s to
            // finish.
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;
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

    public void OnPointerExit(PointerEventData eventData)
    {
        if (DisplayCoroutine != null)
        {
            // Stopping the coroutine first keeps pages that have not moved yet from being sent out
            // after the exit.
            StopCoroutine(DisplayCoroutine);
        }

        for (int i = 0; i < leanTweenIDs.Count; i++)
        {
            LeanTween.cancel(leanTweenIDs[i]);
        }
        leanTweenIDs.Clear();

        leanTweenIDs.Add(LeanTween.scaleX(Oral, 1, 1.2f).setEase(easeType2).id);
        leanTweenIDs.Add(LeanTween.scale(Text, Vector3.one, 0.4f).setEase(easeType2).id);
        leanTweenIDs.Add(LeanTween.alpha(Glow, 0, 0.4f).id);

        // Returns each page to its exact recorded x and y, not by undoing the offsets.
        for (int i = 0; i < Pages.Length; i++)
        {
            leanTweenIDs.Add(LeanTween.moveLocalY(Pages[i], startingPositions[i].y, 0.5f).setEase(easeType).id);
            leanTweenIDs.Add(LeanTween.moveLocalX(Pages[i], startingPositions[i].x, 0.5f).setEase(easeType).id);
            leanTweenIDs.Add(LeanTween.scale(Pages[i], Vector3.one, 0.5f).setEase(easeType).id);
        }
    }
}
