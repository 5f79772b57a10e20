/*
 * Enum of four reading movement modes: auto, stepValues, timeValues and lineHeights.
 */
using UnityEngine;

[ExecuteAlways]
public enum ReadingMovement
{
    auto,
    stepValues,
    timeValues,
    lineHeights
}
