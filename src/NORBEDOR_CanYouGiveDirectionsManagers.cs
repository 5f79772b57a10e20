/*
 * Moves this object along a Bézier curve built from one of two Inspector point lists. Two buttons
 * choose the list, and each also sets the scrollbar range to animate. MoveAlongBezierCurve samples
 * the curve each frame, turns the object along a short forward difference, and lerps the
 * scrollbar. Afterwards route B shows an error path for two seconds and resets the object;
 * otherwise arrow buttons may be revealed, as may footprint objects once EnabeButton has set
 * isAnimationComplete. Separately, CheckForActiveChildren polls every second and starts
 * AnimateFerry, which moves and scales the ferry once every child of foodFerry is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Device;
using System.Linq;

public class NORBEDOR_CanYouGiveDirectionsManagers : MonoBehaviour
{
    [SerializeField] private List<Transform> controlPointsA = new List<Transform>();
    [SerializeField] private List<Transform> controlPointsB = new List<Transform>();
    /// <summary>
    /// Length of the curve in scaled curve time, since elapsed time is multiplied by
    /// speedScrollBar. Example: 15 with a speed of 3 gives a 5-second trip.
    /// </summary>
    [SerializeField] private float duration = 15.0f;
    [SerializeField] private Button startButton;
    [SerializeField] private Button startButtonB;
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private float startValueA;
    [SerializeField] private float endValueA;
    [SerializeField] private float startValueB;
    [SerializeField] private float endValueB;
    /// <summary>
    /// Multiplies Time.deltaTime in the curve loop, so it sets the travel speed of the object as
    /// well as the scrollbar.
    /// </summary>
    [SerializeField] private float speedScrollBar;
    [SerializeField] private GameObject errorPath;
    [SerializeField] private List<GameObject> ShowArrowPointsButton;
    [SerializeField] private List<Button> enableRayCastNextButtons;
    [SerializeField] private GameObject PanelTaxiArrows;
    [SerializeField] private bool enableArrow;

    [SerializeField] private GameObject FoodprintTaxi;
    [SerializeField] private GameObject FoodprintBoard;
    [SerializeField] private List<ActivateObjectsFootPrint> activateObjectsFootPrint;
    [SerializeField] private GameObject myPanelButtons;
    /// <summary>
    /// The x the ferry is tweened to over animationDuration seconds.
    /// </summary>
    private float endXPosition = 1119f;
    private float animationDuration = 8f;
    private float animationDurationScale = 4f; // Ειδικά για την animation της κλίμακας
    private Vector3 finalScale = new Vector3(1.7f, 1.7f, 1.7f);

    /// <summary>
    /// Set only by EnabeButton. When it is true at the end of a trip, footprints and arrows are
    /// revealed.
    /// </summary>
    private bool isAnimationComplete = false;
    private List<Transform> activeControlPoints;
    private float startValue;
    private float endValue;

    [SerializeField] private GameObject startGameButton;
    [SerializeField] private GameObject inafoPanel;
    [SerializeField] private RectTransform ferry;
    [SerializeField] private RectTransform foodFerry;
    private bool isAnimating = false;

    private void Start()
    {
        StartCoroutine(CheckForActiveChildren());

        if (startButton != null)
        {
            // Both fields are set before the move starts, because the coroutine reads the
            // scrollbar range from startValue and endValue.
            startButton.onClick.AddListener(() =>
            {
                startValue = startValueA;
                endValue = endValueA;
                StartMovingAlongBezierCurve(controlPointsA);
            });
        }

        if (startButtonB != null)
        {
            startButtonB.onClick.AddListener(() =>
            {
                startValue = startValueB;
                endValue = endValueB;
                StartMovingAlongBezierCurve(controlPointsB);
            });
        }
    }

    private void DisablePanelDuringAnimation()
    {
        if (myPanelButtons != null)
        {
            myPanelButtons.SetActive(false);
        }
    }

    public void StartGameAndInformation()
    {
        DisablePanelDuringAnimation();
        startGameButton.SetActive(false);
        inafoPanel.SetActive(false);
    }

    /// <summary>
    /// Checks only the last child of foodFerry, and only while no ferry animation is running.
    /// AnimateFerry then checks every child.
    /// </summary>
    IEnumerator CheckForActiveChildren()
    {
        while (true)
        {
            if (foodFerry != null && foodFerry.transform.childCount > 0 && foodFerry.transform.GetChild(foodFerry.transform.childCount - 1).gameObject.activeInHierarchy && !isAnimating)
            {
                StartCoroutine(AnimateFerry());
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// If any child is inactive, the flag is cleared and the coroutine exits, so the next
    /// one-second poll can try again.
    /// </summary>
    private IEnumerator AnimateFerry()
    {
        isAnimating = true; // Σημείο που διασφαλίζει ότι η animation τρέχει μόνο μία φορά

        bool allChildrenEnabled = true;
        List<string> missingChildNames = new List<string>();

        foreach (Transform child in foodFerry.transform)
        {
            if (!child.gameObject.activeInHierarchy)
            {
                allChildrenEnabled = false;
                missingChildNames.Add(child.name);
            }
        }

        if (!allChildrenEnabled)
        {
            isAnimating = false;
            yield break;
        }

        if (ferry != null)
        {
            // Κίνηση πλοίου
            LeanTween.moveX(ferry, endXPosition, animationDuration).setEase(LeanTweenType.easeInOutQuad);
            // Αύξηση κλίμακας πλοίου
            LeanTween.scale(ferry, finalScale, animationDurationScale).setEase(LeanTweenType.easeInOutQuad);
        }

        // Περίμενε όσο η animation είναι ενεργή, για να επιτρέψεις την επανέναρξη
        yield return new WaitForSeconds(animationDurationScale); // match the duration of the scale animation
        // If all children are still active, the next poll restarts both tweens toward the same
        // targets.
        isAnimating = false; // Η animation ολοκληρώθηκε
    }

    private void EnablePanelAfterAnimation()
    {
        if (myPanelButtons != null)
        {
            myPanelButtons.SetActive(true);
        }
    }

    private void DisableButtos()
    {
        startButton.interactable = false;
    }

    public void DisableThisButtonB()
    {
        startButtonB.GetComponent<Image>().raycastTarget = false;
    }

    public void DisableThisButton()
    {
        startButton.GetComponent<Image>().raycastTarget = false;
    }

    public void EnableTaxiArrows()
    {
        if (PanelTaxiArrows != null)
        {
            PanelTaxiArrows.SetActive(true);
        }
    }

    private void RayCastNextButtons()
    {
        foreach (var rayCastButton in enableRayCastNextButtons)
        {
            if(rayCastButton != null)
            {
                rayCastButton.GetComponent<Image>().raycastTarget=true;
            }
        }
    }

    private void ShowArrowPoints()
    {
        foreach (var button in ShowArrowPointsButton)
        {
            if(button != null)
            {
                button.SetActive(true);
            }
        }
    }

    private void ErrorMessage()
    {
        if(errorPath != null)
        {
            StartCoroutine(ShowErrorPathTemporarily());
        }

    }

    private IEnumerator ShowErrorPathTemporarily()
    {
        errorPath.SetActive(true);
        yield return new WaitForSeconds(2f);
        errorPath.SetActive(false);
    }

    /// <summary>
    /// Stores the chosen list for the coroutine and for the identity check against controlPointsB.
    /// myPanelButtons is shown while moving and hidden again at the end.
    /// </summary>
    public void StartMovingAlongBezierCurve(List<Transform> controlPoints)
    {
        activeControlPoints = controlPoints;
        EnablePanelAfterAnimation();
        StartCoroutine(MoveAlongBezierCurve());
    }

    /// <summary>
    /// activeInHierarchy stays false when a parent is inactive, and in that case the scrollbar jump
    /// and the foodPrint calls are skipped.
    /// </summary>
    public void FoodprintGoBoat()
    {
        if(FoodprintBoard != null)
        {
            FoodprintBoard.SetActive(true);
            if (FoodprintBoard.activeInHierarchy)
            {
                if(scrollbar != null)
                {
                    scrollbar.value = 0.03788802f;
                }

                foreach (var activateObject in activateObjectsFootPrint)
                {
                    activateObject.foodPrint();
                }
            }
        }
        
    }

    public void EnabeButton()
    {
        isAnimationComplete = true;
    }

    private IEnumerator MoveAlongBezierCurve()
    {
        float timeElapsed = 0f;

        while (timeElapsed < duration)
        {
            // t runs from 0 up to but not including 1. The final point is placed after the loop.
            float t = timeElapsed / duration;

            Vector3 newPosition = CalculateBezierPoint(t, activeControlPoints);
            transform.position = newPosition;

            // Approximates the path direction by the step to a point 0.01 further on, clamped to
            // 1. Atan2 turns that into a heading in degrees, so the object's x axis points along
            // the path.
            Vector3 tangent = CalculateBezierPoint(Mathf.Min(t + 0.01f, 1f), activeControlPoints) - newPosition;
            float angle = Mathf.Atan2(tangent.y, tangent.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle);

            if (scrollbar != null)
            {
                scrollbar.value = Mathf.Lerp(startValue, endValue, t);
            }

            timeElapsed += Time.deltaTime * speedScrollBar;
            yield return null;
        }

        // A Bézier curve at t = 1 equals its last control point, so this snaps the object exactly
        // onto the end.
        transform.position = CalculateBezierPoint(1f, activeControlPoints);
        if (scrollbar != null)
        {
            scrollbar.value = endValue; 
        }

        bool showArrows = enableArrow;

        // This is a reference comparison, true only for the very list passed by startButtonB.
        if (activeControlPoints == controlPointsB)
        {
            ErrorMessage();
            yield return new WaitForSeconds(2f);
            RectTransform rectTransform = GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                // After the error path shows, the object is put back at a fixed anchored position
                // with no rotation.
                rectTransform.anchoredPosition = new Vector2(10f, 196.9f);
                rectTransform.rotation = Quaternion.Euler(0, 0, 0);
            }

            // Clearing this stops the arrow branch below from running after a B route.
            showArrows = false;
        }

        if (showArrows)
        {
            ShowArrowPoints();
            RayCastNextButtons();
        }

        // This check does not depend on showArrows, so after a B route with isAnimationComplete
        // set, footprints and arrows still appear.
        if (isAnimationComplete) 
        {
            if (FoodprintTaxi != null)
            {
                FoodprintTaxi.SetActive(true);
                if (FoodprintTaxi.activeInHierarchy)
                {
                    foreach(var activateObject in activateObjectsFootPrint)
                    {
                        activateObject.foodPrint();
                    }
                }
            }

            ShowArrowPoints();
            RayCastNextButtons();
        }

            // Runs on every route, hiding the panel that was shown when the move started.
            DisablePanelDuringAnimation();
    }

    /// <summary>
    /// Evaluates the Bernstein form, the sum of C(n,i)(1−t)^(n−i)t^i·P_i. Example: three points at
    /// t = 0.5 give weights 0.25, 0.5 and 0.25. With fewer than two points it returns the current
    /// position, so the object stays put.
    /// </summary>
    private Vector3 CalculateBezierPoint(float t, List<Transform> points)
    {
        int n = points.Count - 1;

        if (n < 1)
        {
            return transform.position; 
        }

        Vector3 point = Vector3.zero;

        for (int i = 0; i <= n; i++)
        {
            float blend = BinomialCoefficient(n, i) * Mathf.Pow(1 - t, n - i) * Mathf.Pow(t, i);
            point += blend * points[i].position;
        }

        return point;
    }

    /// <summary>
    /// Multiplying and then dividing at each step keeps every intermediate value an exact binomial
    /// coefficient. Example: n = 4, k = 2 gives 1·4/1 = 4, then 4·3/2 = 6.
    /// </summary>
    private int BinomialCoefficient(int n, int k)
    {
        if (k < 0 || k > n)
        {
            return 0;
        }

        int res = 1;

        for (int i = 0; i < k; i++)
        {
            res *= (n - i);
            res /= (i + 1);
        }

        return res;
    }
}
