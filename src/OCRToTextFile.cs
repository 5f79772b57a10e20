/*
 * A MonoBehaviour whose Start and Update hooks contain no code.
 */
using UnityEngine;

public class OCRToTextFile : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
