/*
 * Holds an inspector-set startingPositions array; Awake and Start do nothing.
 */
using UnityEngine;

public class PolygonEnterAnimation : MonoBehaviour
{
    [SerializeField] Vector2[] startingPositions;

    void Awake()
    {

    }

    void Start()
    {

    }
}
