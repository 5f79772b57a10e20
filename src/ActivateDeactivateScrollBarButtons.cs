/*
 * Shows the up and down scroll buttons while this component is enabled and hides them while it is
 * disabled. The optional RightImage moves to x = -45.5 when enabled and back to x = 0 when
 * disabled, keeping its y.
 */
using UnityEngine;

public class ActivateDeactivateScrollBarButtons : MonoBehaviour
{
    public GameObject buttonUP;
    public GameObject buttonDown;

    public RectTransform RightImage;

    private void OnDisable()
    {
        buttonUP.SetActive(false);
        buttonDown.SetActive(false);
        // RightImage may be left unassigned, and then only the buttons change.
        if (RightImage)
        {
            RightImage.anchoredPosition = new Vector2(0f, RightImage.anchoredPosition.y);
        }
    }

    private void OnEnable()
    {
        buttonUP.SetActive(true);
        buttonDown.SetActive(true);
        if (RightImage)
        {
            RightImage.anchoredPosition = new Vector2(-45.5f, RightImage.anchoredPosition.y);
        }
    }
}
