/*
 * Drives one menu item under a DKTestMenuAnimation parent. Pointer enter asks the parent to show
 * the panel at this item's sibling index and scales the item to 1.1 over 0.3 s on the parent's
 * curve. Pointer exit hides that panel and scales the item back to 1 over 0.1 s. A press with
 * pointer id -2 locks the menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class TriggerMyMenuPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    DKTestMenuAnimation panelTweensController;
    int siblingIndex;

    public void Awake()
    {
        // Clicks only count where the image alpha is at least 0.1, so transparent areas pass
        // through to whatever lies beneath.
        GetComponent<Image>().alphaHitTestMinimumThreshold = .1f;
        panelTweensController = transform.parent.GetComponent<DKTestMenuAnimation>();
        // Captured once in Awake, so reordering siblings later does not change the panel this item
        // controls.
        siblingIndex = transform.GetSiblingIndex();
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        // In Unity's pointer input module, -2 is the right mouse button, so left clicks do not
        // lock the menu.
        if (eventData.pointerId == -2)
        {
            panelTweensController.MenuLocked();
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {

        panelTweensController.ShowSelectedPanel(siblingIndex);
        // Any running scale tween is cancelled first, so the enter and exit tweens never run
        // against each other.
        LeanTween.cancel(gameObject);

        LeanTween.scale(gameObject, Vector3.one * 1.1f, .3f).setEase(panelTweensController.MyAnimationCurve);
    }
    public void OnPointerExit(PointerEventData eventData)
    {

        panelTweensController.HideDeselectedPanel(siblingIndex);
        LeanTween.cancel(gameObject);

        LeanTween.scale(gameObject, Vector3.one, .1f);
    }
}
