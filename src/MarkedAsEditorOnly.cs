using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; only its presence on an object matters.
/// </summary>
public class MarkedAsEditorOnly : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
