/*
 * While the pointer hovers, grows the object by multiplier and shows a finger cursor. Exit
 * restores unit scale and the default cursor, and a press also resets the cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonBasics : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{


    public float multiplier = 1.04f;
    public void OnPointerDown(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDefault();

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Scale is set absolutely, so this replaces any other scale on the object.
        transform.localScale = Vector3.one* multiplier;
        CursorControllerStatic.CursorToFinger();

    }


    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one ;
        CursorControllerStatic.CursorToDefault();
    }

}
