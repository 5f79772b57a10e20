using UnityEngine;

public class ActivateReviewMode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sets static state that stays set for later scenes until something resets it.
        SceneDetails.isReviewMode = true;
    }
}
