/*
 * Holds the shared state for a custom on-screen cursor drawn by a CursorControllerUI, and swaps
 * its sprite, pivot and offset for the hand, drag, default, magnifier and whiteboard tools.
 * CreateLink must run first, because the cursor methods read CCUI, PARENT and the whiteboard
 * sprite table that it sets. Other methods switch between the system cursor and the custom one,
 * fade the custom cursor, toggle its particle child, and swap between the cursor and paint-brush
 * layouts under PARENT.
 */
using UnityEngine;

public static class CursorControllerStatic
{
    public static CursorControllerUI CCUI;
    public static CursorState cursorState = CursorState.Cursor;

    private static Transform PARENT;

    private static Sprite[] whiteboardCursors;

    public static bool isCursorBrush = false;

    /// <summary>
    /// The offsets are indexed the same way as whiteboardCursors, so the eraser at index 3 sits at
    /// (16, 20) from its anchor.
    /// </summary>
    private static Vector2[] CursorOffset = new Vector2[] { new Vector2(0, -4), Vector2.zero, Vector2.zero, new Vector2(16, 20), Vector2.zero, new Vector2(24, 10), Vector2.zero, new Vector2(0, -20) };


    public static void StoreWhiteboardCursors()
    {
        // This order fixes the tool numbers that SetToWhiteBoardCursor takes: 1 is the pen and 8
        // is earth.
        whiteboardCursors = new Sprite[8];
        whiteboardCursors[0] = CCUI.pen;
        whiteboardCursors[1] = CCUI.marker;
        whiteboardCursors[2] = CCUI.text;
        whiteboardCursors[3] = CCUI.eraser;
        whiteboardCursors[4] = CCUI.magnifier;
        whiteboardCursors[5] = CCUI.peek;
        whiteboardCursors[6] = CCUI.hide;
        whiteboardCursors[7] = CCUI.earth;
    }


    public static void CreateLink(CursorControllerUI _cursorControllerUI)
    {
        CCUI = _cursorControllerUI;
        PARENT = CCUI.gameObject.transform;
        StoreWhiteboardCursors();
    }


    // The sprite pivot is given in pixels, so it is divided by the sprite size to get the 0-1
    // fraction a RectTransform pivot takes.
    static Vector2 PivotOf(Sprite sprite) => new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);

    public static void SetSelectedCursor(Sprite image)
    {
        Debug.Log("Ch_Imag" + image.name);
        // Remembering the selection lets CursorToDefault and ReturnSelectedCursor return to it
        // after a temporary hand or magnifier cursor.
        CCUI.selectedCursor = image;
        CCUI.cursorImage.sprite = CCUI.selectedCursor;
        CCUI.cursorImage.GetComponent<RectTransform>().pivot = PivotOf(CCUI.selectedCursor);
        // Each sprite swap also resets the position, which clears any whiteboard offset left by
        // SetToWhiteBoardCursor.
        CCUI.cursorImage.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public static void CursorToFinger()
    {

        CCUI.cursorImage.sprite = CCUI.handCursor;
        CCUI.cursorImage.GetComponent<RectTransform>().pivot = PivotOf(CCUI.handCursor);
        CCUI.cursorImage.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public static void CursorToDragHand()
    {
        CCUI.cursorImage.sprite = CCUI.handDragCursor;
        CCUI.cursorImage.GetComponent<RectTransform>().pivot = PivotOf(CCUI.handDragCursor);
        CCUI.cursorImage.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public static void CursorToDefault()
    {
        CCUI.cursorImage.sprite = CCUI.selectedCursor;
        CCUI.cursorImage.GetComponent<RectTransform>().pivot = PivotOf(CCUI.selectedCursor);
        CCUI.cursorImage.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }


    public static void CursorToPaintBrush()
    {
        isCursorBrush = true;
        // Brush mode hides the first child under PARENT's first child, shows its second child, and
        // hides PARENT's second child; PaintBrushToCursor does the reverse.
        PARENT.GetChild(0).GetChild(0).gameObject.SetActive(false);
        PARENT.GetChild(0).GetChild(1).gameObject.SetActive(true);
        PARENT.GetChild(1).gameObject.SetActive(false);
    }
    public static void PaintBrushToCursor()
    {
        isCursorBrush = false;
        PARENT.GetChild(0).GetChild(0).gameObject.SetActive(true);
        PARENT.GetChild(0).GetChild(1).gameObject.SetActive(false);
        PARENT.GetChild(1).gameObject.SetActive(true);
        RestoreAwesomeFromTempDisableCursor();
    }
  


    public static void Hide(float time = 1f)
    {

        // The fade works on the image's alpha and ignores time scale, while the particle child is
        // switched off at once rather than faded.
        CCUI.cursorImage.CrossFadeAlpha(0, time, true);
        CCUI.cursorImage.transform.GetChild(0).gameObject.SetActive(false);
    }

    public static void Show(float time = 0.5f)
    {
        CCUI.cursorImage.CrossFadeAlpha(1, time, true);
        CCUI.cursorImage.transform.GetChild(0).gameObject.SetActive(true);


    }

    public static void RestoreTheNormalBoringCursor()
    {
        // Switches to the system pointer. ActivateCoolCursor does the reverse and also puts back
        // the selected sprite.
        Cursor.visible = true;
        Hide(0.25f);
    }

    public static void ActivateCoolCursor()
    {
        Cursor.visible = false;
        Show(0.55f);

        CursorToDefault();

    }

    public static void TurnOnParticles()
    {
        CCUI.cursorImage.transform.GetChild(0).gameObject.SetActive(true);
    }
    public static void TurnOffParticles()
    {
        CCUI.cursorImage.transform.GetChild(0).gameObject.SetActive(false);
    }


    public static void RestoreAwesomeFromTempDisableCursor()
    {
        CCUI.cursorImage.transform.parent.parent.gameObject.SetActive(true);
    }


    public static Sprite ReturnSelectedCursor()
    {
        return CCUI.selectedCursor;
    }



    public static void SetToMagnifier()
    {
        CCUI.cursorImage.sprite = whiteboardCursors[4];
        CCUI.cursorImage.GetComponent<RectTransform>().pivot = PivotOf(whiteboardCursors[4]);
        CCUI.cursorImage.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public static void SetToWhiteBoardCursor(int cursorType)
    {
        // Tool numbers are 1-based, and any number above the table's eight entries falls back to
        // the default cursor.
        if (cursorType > whiteboardCursors.Length)
        {
            CursorToDefault();
            return;
        }



        CCUI.cursorImage.sprite = whiteboardCursors[cursorType - 1];
        CCUI.cursorImage.GetComponent<RectTransform>().pivot = PivotOf(whiteboardCursors[cursorType - 1]);

        CCUI.cursorImage.GetComponent<RectTransform>().anchoredPosition = CursorOffset[cursorType-1];

        // If brush mode was on, this restores the cursor layout under PARENT the way
        // PaintBrushToCursor does, but leaves isCursorBrush set.
        if (isCursorBrush)
        {
            PARENT.GetChild(0).GetChild(0).gameObject.SetActive(true);
            PARENT.GetChild(0).GetChild(1).gameObject.SetActive(false);
            PARENT.GetChild(1).gameObject.SetActive(true);
        }
    }

    internal static void GenerateClickEffect(RectTransform _rectTransformParent, Vector2 _offset)
    {
        // Moves the shared effect under the clicked element, converts the mouse position with a
        // null camera as for a screen-space overlay canvas, and then adds the offset.
        CCUI.EffectRect.SetParent(_rectTransformParent);
        Vector2 ScreenPoint = Input.mousePosition;
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransformParent, ScreenPoint, null, out localPoint);
        CCUI.EffectRect.anchoredPosition = localPoint + _offset;
        CCUI.EffectRect.gameObject.SetActive(true);
    }
}
