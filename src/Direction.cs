/*
 * Internal enum with two directions, left and right.
 */
using UnityEngine;

internal enum Direction
{
    left,
    right
}
