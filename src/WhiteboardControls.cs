/*
 * Slides a zoom panel up or down by half its height with LeanTween and tracks its state in
 * isZoomPanelVisable. When the panel is hidden and the WhiteboardInteraction's zoom step counter
 * is not zero, it calls ZoomPanelAction. TogglePlusMinnusButtons flips the zoom in and zoom out
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhiteboardControls : MonoBehaviour
{
    public GameObject ZoomPanel;

    public Transform zoomOut_button;
    public Transform zoomIn_button;

    public Transform ZoomButton;

    public WhiteboardInteraction whiteboardInteraction;

    [SerializeField] private float panelAnimationTime = 0.5f;

    public bool isZoomPanelVisable;

    public LeanTweenType easeType;

    public GameObject TempInfo;

    public void Awake()
    {
        
    }

    public void ToggleZoomPanel()
    {
        if (isZoomPanelVisable) // Already visiable
        {
            // The target comes from the current position, so each call moves the panel half its
            // rect height from wherever it is, even during a tween that is still running.
            LeanTween.move(ZoomPanel, ZoomPanel.transform.position - Vector3.up * ZoomPanel.GetComponent<RectTransform>().rect.height / 2, panelAnimationTime).setEase(easeType);
        }
        else
        {
            LeanTween.move(ZoomPanel, ZoomPanel.transform.position + Vector3.up * ZoomPanel.GetComponent<RectTransform>().rect.height / 2, panelAnimationTime).setEase(easeType);
        }

        // The flag flips after the tween starts, so the check below sees the new state.
        isZoomPanelVisable = !isZoomPanelVisable;

        if (isZoomPanelVisable==false)
        {
            if(whiteboardInteraction.zoomStepCounter != 0)
            {
                whiteboardInteraction.ZoomPanelAction();
            }
        }

    }

    public void EnableZoomButton(bool shouldBeOn)
    {
    }

    public void TogglePlusMinnusButtons()
    {
        // Each button is inverted on its own, so buttons that start in different states stay
        // different.
        zoomIn_button.GetComponent<Button>().interactable = !zoomIn_button.GetComponent<Button>().interactable;
        zoomOut_button.GetComponent<Button>().interactable = !zoomOut_button.GetComponent<Button>().interactable;
    }
}
