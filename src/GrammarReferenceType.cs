/// <summary>
/// Enum of three grammar reference kinds: GP1, GP2 and VE.
/// </summary>
public enum GrammarReferenceType { GP1, GP2, VE}
