/// <summary>
/// Enum of three button states: Active, Disabled and Hidden.
/// </summary>
public enum ButtonState { Active, Disabled, Hidden }
