using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Start method is empty, so this component has no effect.
/// </summary>
public class DeleteMeTestString : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
