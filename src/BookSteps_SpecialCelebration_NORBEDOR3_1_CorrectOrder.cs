/*
 * Celebration for a correct order: StartCelebration plays the correct sound and, through
 * LeanTween, lifts and shrinks the tiles, fades in the power grid and grows its filler. The tweens
 * run side by side; only the continue button waits, 0.9 seconds, so it appears just before the
 * one-second fill ends.
 */
using System.Collections;
using UnityEngine;

public class BookSteps_SpecialCelebration_NORBEDOR3_1_CorrectOrder : MonoBehaviour, ICelebrationForBookSteps
{
    public AudioClip correctSound;
    AudioSource localAudioSource;

    public GameObject ContinueButton;
    public Transform TilesTransform;
    public RectTransform PowerGrid;
    public RectTransform PowerGridFillerMask;

    public void Awake()
    {
        // Needs an AudioSource on the same object, or PlayOneShot in the coroutine fails.
        localAudioSource = GetComponent<AudioSource>();
    }

    public void StartCelebration()
    {
        StartCoroutine(TaskCompleted_coroutine());
    }

    IEnumerator TaskCompleted_coroutine()
    {
        localAudioSource.PlayOneShot(correctSound);

        LeanTween.moveY(TilesTransform as RectTransform, 320, 0.4f).setEaseOutCirc();
        LeanTween.alpha(PowerGrid, 1, 0.3f).setDelay(0.3f);

        for (int s = 0; s < TilesTransform.childCount; s++)
        {
            GameObject goBook = TilesTransform.GetChild(s).gameObject;
            // Tiles stop taking pointer hits, so they can no longer be pressed once the order is
            // done.
            goBook.GetComponent<NonDrawingGraphic>().raycastTarget = false;

            LeanTween.scale(goBook, Vector3.one * 0.3f, 0.4f);
            LeanTween.scale(goBook.transform.GetChild(0).GetChild(1).gameObject, Vector3.zero, 0.4f).setEaseInOutCirc();
        }

        LeanTween.value(0, 286, 1).setOnUpdate(value =>
        {
            // Only the mask's height grows, from 0 to 286; its width stays at 1300.
            PowerGridFillerMask.sizeDelta = new Vector2(1300, value);
        }).setEaseInOutCirc();

        yield return new WaitForSeconds(0.9f);

        ContinueButton.SetActive(true);
        LeanTween.scale(ContinueButton, Vector3.one, 0.5f);
    }
}
