using UnityEngine;

public class DestroyMeOnPlay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This object exists only in the editor view; it is removed as soon as play starts.
        Destroy(gameObject);
    }

   
}
