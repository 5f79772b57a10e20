/*
 * At Start, sets each assigned arrow sliding endlessly 5 units right of its starting local x and
 * back.
 */
using UnityEngine;

public class TTF_ArrowMovement : MonoBehaviour
{
    [SerializeField] private GameObject[] arrows;
    void Start()
    {
        EnableArrowsPointerMovement();
    }

    private void EnableArrowsPointerMovement()
    {
        if (arrows != null)
        {
            foreach (var arrow in arrows)
            {
                if (arrow != null)
                {
                    // Each leg of the ping-pong lasts 0.5 seconds, and easeInOutSine slows the
                    // arrow at both ends.
                    LeanTween.moveLocalX(arrow, arrow.transform.localPosition.x + 5f, 0.5f)
                          .setEase(LeanTweenType.easeInOutSine)
                          .setLoopPingPong();
                }
            }
        }
    }
}
