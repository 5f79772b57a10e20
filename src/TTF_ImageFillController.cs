/*
 * Fills the target Image completely when the button is clicked; the listener is added only if both
 * references are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTF_ImageFillController : MonoBehaviour
{
    [SerializeField] private Button fillButton;
    [SerializeField] private Image targetImage;

    private void Start()
    {
        if (fillButton != null && targetImage != null)
        {
            fillButton.onClick.AddListener(FillImage);
        }
    }

    private void FillImage()
    {
        targetImage.fillAmount = 1f;
    }
}
