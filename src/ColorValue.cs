using UnityEngine;

/// <summary>
/// Holds a single colour set in the inspector, with no behaviour of its own.
/// </summary>
public class ColorValue : MonoBehaviour
{
    public Color myColor;
}
