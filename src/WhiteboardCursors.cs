/// <summary>
/// Enum of whiteboard cursor kinds, from mouse through drawing tools to wwwLink.
/// </summary>
public enum WhiteboardCursors { mouse, pen, marker, text, eraser, magnifier, hide, peek, eraseAll , wwwLink}
