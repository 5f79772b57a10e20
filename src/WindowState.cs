/// <summary>
/// Enum of a window's closed and opened states and the transitions between them.
/// </summary>
public enum WindowState{
    Closed, Opened , Closing , Opening
}
