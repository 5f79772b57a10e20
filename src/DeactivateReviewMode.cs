using UnityEngine;

public class DeactivateReviewMode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Entering a scene with this component always clears review mode.
        SceneDetails.isReviewMode = false;
    }

    
}
