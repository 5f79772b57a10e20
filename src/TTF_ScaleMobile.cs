/*
 * Each press of buttonScale tweens targetRect between its scale at Start and scaleUpSize over
 * scaleDuration seconds, alternating direction on every press.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTF_ScaleMobile : MonoBehaviour
{
    [SerializeField] private Button buttonScale;

    [SerializeField] private RectTransform targetRect;

    [SerializeField] private Vector3 scaleUpSize = new Vector3(2.5f, 2.5f, 1f);
    [SerializeField] private float scaleDuration = 0.5f;

    private Vector3 originalScale;
    /// <summary>
    /// Flips on every press, even while a tween is still running, and picks which size the next
    /// press tweens toward.
    /// </summary>
    private bool isScaledUp = false;

    private void Start()
    {
        if (targetRect != null)
        {
            // If targetRect is null here, originalScale stays zero, but ToggleScale returns early
            // in that case anyway.
            originalScale = targetRect.localScale;
        }

        if (buttonScale != null)
        {
            buttonScale.onClick.AddListener(ToggleScale);
        }
    }

    private void ToggleScale()
    {
        if (targetRect == null) return;

        if (isScaledUp)
        {
            LeanTween.scale(targetRect.gameObject, originalScale, scaleDuration)
                .setEase(LeanTweenType.easeInOutQuad);
        }
        else
        {
            LeanTween.scale(targetRect.gameObject, scaleUpSize, scaleDuration)
                .setEase(LeanTweenType.easeInOutQuad);
        }

        isScaledUp = !isScaledUp;
    }
}
