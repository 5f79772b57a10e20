/*
 * On pointer-down, finds the active object named CanvasBlockerForWordList and deactivates it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExitButtonWantsToDisableTheBlockingCanvas : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GameObject.Find("CanvasBlockerForWordList").SetActive(false);
    }
}
