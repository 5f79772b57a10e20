/*
 * Runs a step-by-step route puzzle: pressing a step's button toggles its arrow pointers, checks
 * the step, and tweens a UI object through that step's pivot points before unlocking further
 * buttons. Start wires each Step's moveButton to StartMovement through OnMoveButtonPressed, and
 * wires yourButton to OnAnimatedObjectDeactivated, which replays the fourth step once the taxi
 * object is inactive. MoveThroughPivots handles one pivot at a time: it waits for any LeanTween
 * rotation set for that pivot, then starts a local move and waits moveDuration seconds.
 * SmoothScrollbarDecrease runs alongside it. Step, declared at the end, holds each step's data as
 * set in the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NORBEDOR_CanYouGiveDirectionsManager : MonoBehaviour
{
    /// <summary>
    /// Used as the length of every rotation tween and every move tween, and as the wait after each
    /// move. With the default 1, a step with 3 pivots and one rotation takes about 4 seconds.
    /// </summary>
    [SerializeField] private float moveDuration = 1f;
    [SerializeField] private Step[] steps;
    [SerializeField] private GameObject character;
    [SerializeField] private GameObject characterEndPosition;
    /// <summary>
    /// ButtonsStarts re-enables the Image raycast on each of these objects, and
    /// GetComponent&lt;Image&gt;() is used there without a null check.
    /// </summary>
    [SerializeField] private GameObject[] Begin;
    [SerializeField] private GameObject[] IntroPanel;
    public RotateToNegativeZ rotateScript;
    [SerializeField] private Button yourButton;
    

    /// <summary>
    /// Step index 3 is gated on this object being inactive, both in OnAnimatedObjectDeactivated and
    /// before each of that step's pivots.
    /// </summary>
    [SerializeField] private GameObject animatedObjectTaxi;
    [SerializeField] private GameObject animatedObjectTaxi1;



    private void Start()
    {
        foreach (var step in steps)
        {
            if (step.moveButton != null)
            {
                // In C# 5 and later, foreach gives each iteration its own variable, so each
                // button's lambda passes its own Step.
                step.moveButton.onClick.AddListener(() => OnMoveButtonPressed(step));
            }
        }

        // Start reads yourButton directly, so an unassigned button throws here before the
        // coroutine below is started.
        yourButton.onClick.AddListener(OnAnimatedObjectDeactivated);

        StartCoroutine(CheckAnimatedObjectState());
    }

    private IEnumerator CheckAnimatedObjectState()
    {
        while (true)
        {
            yield return null; // Περιμένετε ένα frame
        }
    }

    public void OnMoveButtonPressed(Step step)
    {
        StartMovement(step);
    }

    private void StartMovement(Step step)
    {
        // Arrows are toggled before validation, so a step that fails ValidateStep still shows and
        // hides its arrows.
        if (step.enableArrowsPointer != null)
        {
            foreach (var arrow in step.enableArrowsPointer)
            {
                if (arrow != null)
                {
                    arrow.SetActive(true);
                }
            }
        }

        if (step.disableArrowsPointer != null)
        {
            foreach (var arrow in step.disableArrowsPointer)
            {
                if (arrow != null)
                {
                    arrow.SetActive(false);
                }
            }
        }

        if (!ValidateStep(step))
        {
            return;
        }

        // Turns off clicks on this step's disablebuttonsObjects for the duration of the move. The
        // only call in this class passes false.
        SetDisableButtonsRaycastTarget(step, false);
        StartCoroutine(MoveThroughPivots(step));
    }

    public void ButtonsStarts()
    {
        foreach (var button in Begin)
        {
            button.GetComponent<Image>().raycastTarget = true;
        }
    }

    public void IntroPanels()
    {
        foreach (var panel in IntroPanel)
        {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// Returns false when the animated object or pivot list is missing, after showing the error
    /// object. On success it hides any error object still visible from an earlier attempt.
    /// </summary>
    private bool ValidateStep(Step step)
    {
        if (step.animatedObject == null)
        {
            DisplayError(step, "Animated object is not assigned.");
            return false;
        }

        if (step.pivotPoints == null || step.pivotPoints.Length == 0)
        {
            DisplayError(step, "Pivot points are not assigned.");
            return false;
        }

        ClearError(step);
        return true;
    }

    /// <summary>
    /// Shows the step's error object and schedules it to be hidden after 3 seconds. A step with no
    /// error object gets no feedback.
    /// </summary>
    private void DisplayError(Step step, string errorMessage)
    {
        if (step.errorMessageObject != null)
        {
            step.errorMessageObject.SetActive(true);
            StartCoroutine(HideErrorAfterDelay(step.errorMessageObject, 3f));
        }
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale, so the delay stretches or shrinks with scaled time.
    /// </summary>
    private IEnumerator HideErrorAfterDelay(GameObject errorMessageObject, float delay)
    {
        yield return new WaitForSeconds(delay);
        errorMessageObject.SetActive(false);
    }

    private void ClearError(Step step)
    {
        if (step.errorMessageObject != null)
        {
            step.errorMessageObject.SetActive(false);
        }
    }

    private IEnumerator MoveThroughPivots(Step step)
    {
        RectTransform animatedRectTransform = step.animatedObject.GetComponent<RectTransform>();

        if (animatedRectTransform == null)
        {
            // Without a RectTransform no tween can run. ActivateError shows the error for 1.5
            // seconds, not the 3 used by validation.
            ActivateError(step);
            yield break;
        }

        if (step.scrollbar != null)
        {
            // Started once per step, not once per pivot, and runs in parallel with the pivot loop.
            StartCoroutine(SmoothScrollbarDecrease(step));
        }

        for (int i = 0; i < step.pivotPoints.Length; i++)
        {
            // For the fourth step, every pivot waits until animatedObjectTaxi exists and is
            // inactive in the hierarchy. While it stays active, the step holds here.
            if (steps.Length > 3 && step == steps[3])
            {
                yield return new WaitUntil(() => animatedObjectTaxi != null && !animatedObjectTaxi.activeInHierarchy);
            }

            RectTransform targetPivot = step.pivotPoints[i];
            Vector3 targetLocalPosition = targetPivot.localPosition;

            // Stays true when no rotation is set for pivot i, so the WaitUntil below passes at
            // once.
            bool rotationCompleted = true;
            if (step.rotationIndices != null && step.rotationIndices.Length > 0)
            {
                // rotationIndices[j] names the pivot before which targetRotations[j] is applied,
                // and the first match wins. Example: rotationIndices {0, 2} rotates before pivots
                // 0 and 2, using the first and second rotation.
                for (int j = 0; j < step.rotationIndices.Length; j++)
                {
                    if (step.rotationIndices[j] == i)
                    {
                        // A matching index with no rotation at the same position means this pivot
                        // gets no rotation.
                        if (j >= step.targetRotations.Length)
                        {
                            break;
                        }

                        Vector3 targetRotation = step.targetRotations[j];

                        rotationCompleted = false;
                        // The rotation is given as Euler angles. The completion callback sets the
                        // flag captured by the WaitUntil below.
                        LeanTween.rotate(animatedRectTransform.gameObject, targetRotation, moveDuration)
                                 .setEase(LeanTweenType.easeInOutQuad)
                                 .setOnComplete(() => rotationCompleted = true);
                        break;
                    }
                }
            }

            // The rotation must finish before the move begins, so turning and moving never
            // overlap.
            yield return new WaitUntil(() => rotationCompleted);
            LeanTween.moveLocal(animatedRectTransform.gameObject, targetLocalPosition, moveDuration)
                     .setEase(LeanTweenType.easeInOutQuad);

            // The wait is timed to the tween length rather than to a completion callback, so the
            // next pivot starts when this move is due to end.
            yield return new WaitForSeconds(moveDuration);
        }

        // Null entries are skipped. Each remaining object is activated and made clickable, which
        // unlocks the next choices.
        foreach (var buttonObject in step.buttonsObjects)
        {
            if (buttonObject != null)
            {
                buttonObject.SetActive(true);
                Image buttonImage = buttonObject.GetComponent<Image>();
                if (buttonImage != null)
                {
                    buttonImage.raycastTarget = true;
                }
            }
        }

        if (step.activationObject != null)
        {
            step.activationObject.SetActive(true);
        }

        // Hides errorMessageObject after a successful move. On a
        // failed validation it shows for 3 seconds.
        ClearError(step);
    }

    private void ActivateError(Step step)
    {
        if (step.errorMessageObject != null)
        {
            step.errorMessageObject.SetActive(true);
            // Hides the error after 1.5 seconds of scaled time.
            StartCoroutine(HideErrorAfterDelay(step.errorMessageObject, 1.5f));
        }
    }

    /// <summary>
    /// Applies the raycast flag to the Image of each entry. Null entries and entries with no Image
    /// are skipped, but the list itself must exist.
    /// </summary>
    private void SetDisableButtonsRaycastTarget(Step step, bool enableRaycast)
    {
        foreach (var buttonObject in step.disablebuttonsObjects)
        {
            if (buttonObject != null)
            {
                Image buttonImage = buttonObject.GetComponent<Image>();
                if (buttonImage != null)
                {
                    buttonImage.raycastTarget = enableRaycast;
                }
            }
        }
    }

    private IEnumerator SmoothScrollbarDecrease(Step step)
    {
        float startValue = step.scrollbar.value;
        // The duration is distance divided by speed. Example: start 0.8, target 0.5, speed 0.1
        // gives 3 seconds. If the target is at or above the start, the duration is at most 0, the
        // loop is skipped, and the value is set at once.
        float duration = (startValue - step.targetScrollValue) / step.decreaseSpeed;
        float elapsedTime = 0f;

        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            // On the last frame, elapsedTime / duration can go past 1. Mathf.Lerp clamps its t, so
            // the value never overshoots the target.
            step.scrollbar.value = Mathf.Lerp(startValue, step.targetScrollValue, elapsedTime / duration);
            yield return null;
        }

        // Snaps to the exact target after the frame-based loop.
        step.scrollbar.value = step.targetScrollValue;
    }

    /// <summary>
    /// Swaps the character for its end-position object only while the character is active, so a
    /// second call does nothing.
    /// </summary>
    public void MoveToPosition()
    {
        if (character.activeInHierarchy)
        {
            character.SetActive(false);
            characterEndPosition.SetActive(true);
        }
    }

    /// <summary>
    /// Replays step index 3 only when the taxi object exists and is already inactive, so that
    /// step's per-pivot gate passes immediately.
    /// </summary>
    public void OnAnimatedObjectDeactivated()
    {
        if (animatedObjectTaxi != null && !animatedObjectTaxi.activeInHierarchy)
        {
            // animatedObjectTaxi1 is activated before the step starts and must be assigned here.
            animatedObjectTaxi1.SetActive(true);

            if(steps.Length > 3)
            {
                OnMoveButtonPressed(steps[3]);
            }
            else
            {
                Debug.LogWarning("Step index 3 is out of bounds.");
            }
        }
        else
        {
            Debug.Log("mpla is active. No action taken.");
        }
    }
}

/// <summary>
/// Serializable so each step's arrays and lists can be edited in the Inspector as entries of the
/// manager's steps array.
/// </summary>
[System.Serializable]
public class Step
{
    public GameObject animatedObject;
    /// <summary>
    /// Only each pivot's localPosition is read, and it is applied as the animated object's
    /// localPosition.
    /// </summary>
    public RectTransform[] pivotPoints;
    public Button moveButton;
    public List<GameObject> buttonsObjects;
    public List<GameObject> disablebuttonsObjects;
    public GameObject errorMessageObject;
    public float decreaseAmount;
    /// <summary>
    /// Scrollbar units per second, used to derive how long SmoothScrollbarDecrease takes.
    /// </summary>
    public float decreaseSpeed = 0.1f;
    public Scrollbar scrollbar;
    public float targetScrollValue;    
    public Vector3[] targetRotations;
    /// <summary>
    /// Parallel to targetRotations: the same position in both arrays pairs a pivot index with its
    /// rotation.
    /// </summary>
    public int[] rotationIndices;
    public GameObject activationObject;
    public GameObject[] enableArrowsPointer;
    public GameObject[] disableArrowsPointer;
}
