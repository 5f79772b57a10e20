/// <summary>
/// Enum of five book types: CB, WB, VB, GR and Review.
/// </summary>
public enum BookTypes { CB, WB, VB, GR, Review }
