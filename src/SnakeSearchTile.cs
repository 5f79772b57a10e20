/*
 * A letter tile that finds its SnakeSearchComponent two parents up, forwards each press to it, and
 * colors its RawImage yellow when selected or back to the component's default.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SnakeSearchTile : MonoBehaviour, IPointerDownHandler
{
    SnakeSearchComponent snakeSearchComponent;
    public void Start()
    {
        snakeSearchComponent = transform.parent.parent.GetComponent<SnakeSearchComponent>();
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        snakeSearchComponent.ReceiveClick(this);
    }

    internal void SetTileToYellow()
    {
        GetComponent<RawImage>().color = Color.yellow;
    }

    internal void SetTileToWhite()
    {
        GetComponent<RawImage>().color = snakeSearchComponent.DefaultTileColor;
    }
}
