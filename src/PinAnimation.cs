/*
 * Pulses a pin between normal and enlarged scale in a looping ping-pong tween. Hovering pauses the
 * tween at the enlarged size. Leaving scales it back to one, and the completion callback then
 * restarts the loop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PinAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    const float pinAnimationTime= 1.3f;
    public Vector3 enlarged = new Vector3(1.5f, 1.5f, 1f);
    public LeanTweenType easeType;
    LTDescr loopingAnimation;
    public void Start()
    {        
        LoopingAnimationTween();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {        
        // Only pauses here; the exit handler cancels the paused tween by its id.
        LeanTween.pause(loopingAnimation.id);
        this.gameObject.transform.localScale = enlarged;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(loopingAnimation.id);
        loopingAnimation = LeanTween.scale(this.gameObject, Vector3.one, pinAnimationTime).setEase(easeType).setOnComplete(LoopingAnimationTween);
    }

    public void LoopingAnimationTween()
    {
        loopingAnimation =  LeanTween.scale(this.gameObject, enlarged, pinAnimationTime).setEase(easeType).setLoopPingPong();
    }
}
