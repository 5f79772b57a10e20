using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A whiteboard tool button: a press turns off its raycast target, reports to the
/// WhiteBoardPanelManager on its parent, which deselects the previous button, and shows the
/// highlighted icon. ButtonDeselected restores the normal icon and clicks.
/// </summary>
public class WhiteBoardButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public Sprite iconNormal;
    public Sprite iconHighlighted;

    [HideInInspector]
    public UnityEngine.UI.Image imageRenderer;
    [HideInInspector]
    public WhiteBoardPanelManager whiteBoardPanelManager;

    public void Awake()
    {
        //it is optimized to cache the things you initialize on  Awake since you initialize it only once
        imageRenderer = transform.GetComponent<UnityEngine.UI.Image>();

        whiteBoardPanelManager = transform.parent.GetComponent<WhiteBoardPanelManager>();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // While selected the button ignores raycasts, so further presses cannot fire until it is
        // deselected.
        imageRenderer.raycastTarget = false;
        whiteBoardPanelManager.NewWhiteBoardPanelButtonClicked(this);
        imageRenderer.sprite = iconHighlighted;

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1.1f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }

    public void ButtonDeselected()
    {
        imageRenderer.sprite = iconNormal;
        imageRenderer.raycastTarget = true;
    }
}
