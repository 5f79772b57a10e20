/*
 * Scrolls a wide strip sideways with a slider. The slider's range is the strip width minus the
 * canvas width, and moving the slider shifts the strip left by the slider value. When the strip
 * fits, the container is centred and the slider hidden. Otherwise the container is anchored at its
 * left middle and the slider shown. A change in the display's system resolution schedules a single
 * update at the end of a frame. That update also rescales the header and logo against a 1920×1080
 * reference. Once OnDestroy sets isQuitting, the methods return early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SliderMovesRectTransformHorizontal : MonoBehaviour
{
    /// <summary>
    /// Placeholder width, replaced by the canvas width in UpdateSlider before it is used.
    /// </summary>
    float windowLength = 1920;
    /// <summary>
    /// Tracks whether the slider is active, so SetActive is only called when that changes. It
    /// starts true, so the slider is expected to begin active.
    /// </summary>
    bool isSliderOn = true;

    [Header("References")]
    public Slider mySlider;
    public RectTransform GameCanvas;
    public RectTransform ContainerRect;
    public Transform HeaderSystem;
    public Transform Logo;

    private RectTransform rectTransform;
    private RectTransform sliderRect;
    /// <summary>
    /// Last seen system resolution. It tells a real resolution change apart from other size changes
    /// of this rect.
    /// </summary>
    private int currentWidth;
    private int currentHeight;
    private Coroutine resizeDebounceCoroutine;
    private bool isQuitting = false;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        sliderRect = mySlider.GetComponent<RectTransform>();
    }

    IEnumerator Start()
    {
        // Wait for multiple frames to ensure resolution scaler and display system are fully initialized
        yield return null;
        yield return new WaitForEndOfFrame();
        yield return null;
        yield return new WaitForEndOfFrame();
        yield return null;
        yield return new WaitForEndOfFrame();

        // Initialize tracked dimensions from the current system resolution for mobile devices
        currentWidth = Display.main.systemWidth;
        currentHeight = Display.main.systemHeight;

        if (!isQuitting)
        {
            CanvasHasChanged();
        }
    }

    public void CanvasHasChanged()
    {
        if (isQuitting)
        {
            return;
        }

        // Unity cannot start a coroutine on an inactive object, so calls made while it is hidden
        // are dropped.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Stopping the pending run before starting a new one means several calls in the same frame
        // produce only one update.
        if (resizeDebounceCoroutine != null)
        {
            StopCoroutine(resizeDebounceCoroutine);
        }

        resizeDebounceCoroutine = StartCoroutine(ResizeDebounce());
    }

    private IEnumerator ResizeDebounce()
    {
        // Wait for the full frame so RectTransform sizes, resolution scaler,
        // and text/TMP layouts have fully completed before reading dimensions.
        yield return null;
        yield return new WaitForEndOfFrame();

        if (isQuitting)
        {
            yield break;
        }

        UpdateSlider();
        UpdateHeaderScaling();
        resizeDebounceCoroutine = null;
    }

    private void UpdateHeaderScaling()
    {
        if (isQuitting)
        {
            return;
        }

        // Guards the division below while no resolution has been read.
        if (currentHeight <= 0)
        {
            return;
        }

        // At 1080 system height and a 1920 wide screen, width is 1 and the height scale is (1+1)/2
        // = 1, so nothing changes. At 2560 wide, width is 1.333 and the height scale is 1.167. The
        // y scale moves half as far from 1 as the x scale.
        float widthRatio = 1080f / currentHeight;
        float width = Screen.width * widthRatio / 1920f;
        float heigthResize = (1f + width) * 0.5f;

        Vector3 resizeMod = new Vector3(width, heigthResize, 1);

        if (HeaderSystem != null)
        {
            HeaderSystem.localScale = resizeMod;
        }

        if (Logo != null)
        {
            Logo.localScale = resizeMod;
        }
    }

    private void UpdateSlider()
    {
        if (isQuitting)
        {
            return;
        }

        windowLength = GameCanvas.sizeDelta.x;

        CalculateSliderSize();

        // Force immediate layout rebuild to ensure rectTransform.sizeDelta is up-to-date
        // before reading it, especially on mobile after resolution changes.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        // For example, a 3000 wide strip on a 1920 wide canvas gives a maxValue of 1080. Dragging
        // to the end moves the strip 1080 units left.
        float distanceToTravel = rectTransform.sizeDelta.x - windowLength;
        mySlider.maxValue = distanceToTravel;

        if (distanceToTravel <= 0)
        {
            // Anchors and pivot at (0.5, 0.5) centre the container when nothing needs scrolling.
            ContainerRect.anchorMax = ContainerRect.pivot = Vector2.one * 0.5f;
            ContainerRect.anchorMin = ContainerRect.anchorMax;

            mySlider.minValue = 0;
            mySlider.maxValue = 0;
            mySlider.value = 0;

            if (isSliderOn)
            {
                mySlider.gameObject.SetActive(false);
                isSliderOn = false;
            }
        }
        else
        {
            // Vector2.up * 0.5 is (0, 0.5). Anchors and pivot sit at the left middle, and the
            // position is zeroed so scrolling starts from the parent's left edge.
            ContainerRect.anchorMax = ContainerRect.pivot = Vector2.up * 0.5f;
            ContainerRect.anchorMin = ContainerRect.anchorMax;
            ContainerRect.anchoredPosition = Vector2.zero;

            if (!isSliderOn)
            {
                mySlider.gameObject.SetActive(true);
                isSliderOn = true;
            }
        }
    }

    private void CalculateSliderSize()
    {
        if (isQuitting)
        {
            return;
        }

        // Above 720 the slider is 300 wide. Between 250 and 720 it loses half the shortfall, so
        // 500 gives 300 − 110 = 190. At 250 or less the last size is kept.
        if (windowLength > 720)
        {
            sliderRect.sizeDelta = new Vector2(300, 30);
        }
        else if (windowLength > 250)
        {
            float newSizeDeltaWidth = 300 - (720 - windowLength) * 0.5f;
            sliderRect.sizeDelta = new Vector2(newSizeDeltaWidth, 30);
        }
    }

    public void SliderChange()
    {
        if (isQuitting)
        {
            return;
        }

        // The value is negated so that moving the slider right moves the strip left.
        rectTransform.anchoredPosition = (Vector2.right * -mySlider.value);
    }

    private void OnRectTransformDimensionsChange()
    {
        if (isQuitting)
        {
            return;
        }

        // Only a change in the display's system resolution triggers an update. Other size changes
        // of this rect are ignored.
        if (currentWidth != Display.main.systemWidth || currentHeight != Display.main.systemHeight)
        {
            currentWidth = Display.main.systemWidth;
            currentHeight = Display.main.systemHeight;
            CanvasHasChanged();
        }
    }

    private void OnDisable()
    {
        if (resizeDebounceCoroutine != null)
        {
            StopCoroutine(resizeDebounceCoroutine);
            resizeDebounceCoroutine = null;
        }
    }

    private void OnDestroy()
    {
        // Set first, so that any callback arriving during teardown returns early.
        isQuitting = true;
        if (resizeDebounceCoroutine != null)
        {
            StopCoroutine(resizeDebounceCoroutine);
            resizeDebounceCoroutine = null;
        }
    }
}
