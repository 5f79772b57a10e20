/// <summary>
/// Enum of cursor states, from plain Cursor through drawing tools to wwwLink.
/// </summary>
public enum CursorState { Cursor, Paintbrush, pen, marker, text, eraser, magnifier, hide,peek, eraseAll, wwwLink}
