/*
 * Enum recording whether the last hand state was inside or outside.
 */
using UnityEngine;

public enum LastStateHand
{
    inside,
outside
}
