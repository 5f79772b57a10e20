/// <summary>
/// Enum naming settings, from menu state and scroll speed to volume and music.
/// </summary>
public enum IWBSettings { WhiteboardMenuMinimized, DragAndDropisTapTap, ScrollSpeed, Volume, Pitch, CursorSize, CursorIndex, MainMenuMusic }
