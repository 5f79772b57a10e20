using UnityEngine;

public class CharacterIdleTween : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Stretches height to 1.018 over one second and back, looping forever for an idle
        // breathing motion.
        LeanTween.scaleY(gameObject, 1.018f, 1f).setEaseInOutCubic().setLoopPingPong();
    }

}
