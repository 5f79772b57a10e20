/*
 * A clickable tile that stores its sibling position as ID, forwards each click to the shared
 * BookSteps_PlaceInCorrectOrder instance, and lets callers tint its first child's image green or
 * back to white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BookSteps_PlaceInCorrectOrderTile : MonoBehaviour, IPointerClickHandler
{
    internal int ID;

    RawImage myRawImage;

    public void Awake()
    {
        ID = transform.GetSiblingIndex();

        myRawImage = transform.GetChild(0).GetComponent<RawImage>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        BookSteps_PlaceInCorrectOrder.Instance.ImageClicked(this);
    }

    internal void Highlight()
    {
        myRawImage.color = Color.green;
    }

    internal void SetToWhite()
    {
        myRawImage.color = Color.white;
    }
}
