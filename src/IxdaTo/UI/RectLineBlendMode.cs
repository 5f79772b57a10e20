/*
 * Enum of three blend modes: Multiply, Additive and Subtract.
 */
namespace IxdaTo.UI
{
public enum RectLineBlendMode{
    Multiply,
    Additive,
    Subtract
}
}
