/*
 * Declares a MonoBehaviour whose Start and Update bodies do nothing.
 */
using UnityEngine;

public class DragAndDropSoloCheckIsEmpty : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
