using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// To be added to UI elements that need to change the cursor to a hand when the cursor is over them
/// </summary>
public class HandCursorUI : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDefault();
    }

}
