/// <summary>
/// Enum of drawing tools plus panel and link options, with None first.
/// </summary>
public enum DrawTools { None, Pen, Marker, Text, Eraser,HidePanel,PeakPanel,WWWLink }
