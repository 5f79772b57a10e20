/*
 * Opens WebAddress with the system's URL handler on pointer down, and enlarges the object by
 * multiplier while the pointer hovers over it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadWWWSiteOnClick : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public string WebAddress;

    public float multiplier = 1.14f;
    public void OnPointerDown(PointerEventData eventData)
    {

        Application.OpenURL(WebAddress);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.transform.localScale = Vector3.one * multiplier;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit sets the scale to exactly one, not to whatever scale the object had before
        // hovering.
        this.transform.localScale = Vector3.one;
    }
}
