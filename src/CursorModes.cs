/// <summary>
/// Enum of four cursor modes: Interactive, ZoomSelect, ZoomDrag and Draw.
/// </summary>
public enum CursorModes { Interactive, ZoomSelect, ZoomDrag, Draw }
