/*
 * A button that shows its highlighted sprite when pressed and then stops taking raycasts. It
 * cannot be pressed again until ButtonDeselected restores the normal sprite and raycasts. Hovering
 * scales it to 110%.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MouseController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public Sprite iconNormal, iconHighlighted;

    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<Image>().sprite = iconHighlighted;
        GetComponent<Image>().raycastTarget = false;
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
        GetComponent<Image>().sprite = iconNormal;
        GetComponent<Image>().raycastTarget = true;
    }
}
