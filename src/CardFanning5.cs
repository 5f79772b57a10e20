/*
 * Runs the same four-page fan-out as the pointer-driven variant, but it starts when MouseEnter and
 * MouseExit are called instead of on pointer events. Resting positions come from the
 * StartingPositions list set in the inspector rather than being read in Awake. Tween ids and the
 * running coroutine are tracked so that each call first cancels what the other one started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardFanning5 : MonoBehaviour
{
    public LeanTweenType easeType = LeanTweenType.easeInBounce;
    public LeanTweenType easeType2 = LeanTweenType.easeInBounce;
    public List<GameObject> Pages = new List<GameObject>();
    public GameObject Oral;
    public GameObject Text;
    public RectTransform Glow;
    /// <summary>
    /// Matched to Pages by index, so each page needs an entry at the same position.
    /// </summary>
    public List<Vector3> StartingPositions = new List<Vector3>();
    public List<int> leanTweenIDs = new List<int>();

    public bool mouseEntered = false;

    IEnumerator DisplayCoroutine;

    public void MouseEnter()
    {
        for (int i = 0; i < leanTweenIDs.Count; i++)
        {
            LeanTween.cancel(leanTweenIDs[i]);
        }
        leanTweenIDs.Clear();

        DisplayCoroutine = Display_coroutine();
        StartCoroutine(DisplayCoroutine);
    }

    public void MouseExit()
    {
        if (DisplayCoroutine != null)
        {
            // Stopping the coroutine first keeps the staggered fan-out from adding new tweens
            // after the cancel loop.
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

        // Each page goes back to its own StartingPositions entry over 0.5 s.
        for (int i = 0; i < Pages.Count; i++)
        {
            leanTweenIDs.Add(LeanTween.moveLocalY(Pages[i], StartingPositions[i].y, 0.5f).setEase(easeType).id);
            leanTweenIDs.Add(LeanTween.moveLocalX(Pages[i], StartingPositions[i].x, 0.5f).setEase(easeType).id);
            leanTweenIDs.Add(LeanTween.scale(Pages[i], Vector3.one, 0.5f).setEase(easeType).id);
        }
    }

    public IEnumerator Display_coroutine()
    {
        leanTweenIDs.Add(LeanTween.scaleX(Oral, 1.05f, 1.2f).setEase(easeType2).id);
        leanTweenIDs.Add(LeanTween.scale(Text, Vector3.one * 1.25f, 0.5f).setEase(easeType2).id);
        leanTweenIDs.Add(LeanTween.alpha(Glow, 1, 0.5f).id);

        for (int i = 0; i < Pages.Count; i++)
        {
            leanTweenIDs.Add(LeanTween.moveLocalY(Pages[i], StartingPositions[i].y + 22f, 0.5f).setEase(easeType).id);
            // For pages 0 to 3 the x offsets are -20, -10, 0 and +10; a fifth page would get +20.
            leanTweenIDs.Add(LeanTween.moveLocalX(Pages[i], StartingPositions[i].x + 10 * (i - 2), 0.5f).setEase(easeType).id);
            leanTweenIDs.Add(LeanTween.scale(Pages[i], Vector3.one * 1.05f, 0.5f).setEase(easeType).id);

            // Pages start 0.2 s apart, so a MouseExit during this wait leaves later pages where
            // they were.
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;
    }
}
