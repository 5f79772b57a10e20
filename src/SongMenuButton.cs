/*
 * Passes this button's sibling index to SongMenuManager as the song index, so child order must
 * match that manager's lists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SongMenuButton : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        FindFirstObjectByType<SongMenuManager>().SongButtonPressed(transform.GetSiblingIndex());
    }
}
