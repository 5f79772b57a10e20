/*
 * Enum of three positions: Inside, Middle and Outside.
 */
namespace IxdaTo.UI
{
public enum RectLinePositionType{
    Inside,
    Middle,
    Outside
}
}
