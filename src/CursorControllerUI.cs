/*
 * Replaces the system cursor with a UI image. Awake hides the OS cursor and registers this
 * component with CursorControllerStatic, Update moves TargetRect to the mouse each frame, and
 * ResizeCursor makes cursorRect a square of the given size.
 */
using UnityEngine;
using UnityEngine.UI;


public class CursorControllerUI : MonoBehaviour
{
    public Sprite handCursor, handDragCursor, selectedCursor, pen, marker, text,eraser, magnifier, peek,hide,earth;
    public RectTransform cursorRect;
    public Image cursorImage;
    internal RectTransform CanvasRect;
    public RectTransform TargetRect;
    
    public RectTransform EffectRect;
    void Awake()
    {
        CanvasRect = transform as RectTransform;
        Cursor.visible = false;

        CursorControllerStatic.CreateLink(this);
        CursorControllerStatic.ActivateCoolCursor();
    }
    
    

    void Update()
    {
        // Dividing screen pixels by the canvas scale gives canvas units: a mouse at (800, 400)
        // with scale 2 lands at (400, 200).
        TargetRect.anchoredPosition = (Vector2)Input.mousePosition / CanvasRect.localScale.x;


    }

    public void ResizeCursor(int cursorSize)
    {
        Vector2 newSize = Vector2.one;
        newSize *= cursorSize;
        cursorRect.sizeDelta = newSize;
    }
}
