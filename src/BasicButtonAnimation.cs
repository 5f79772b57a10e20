/*
 * Pulses the object's scale between its current size and 1.2 in a ping-pong loop of 1.6 seconds
 * each way. The loop stops while the pointer is over the object and starts again when the pointer
 * leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BasicButtonAnimation : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
  
    private float bouncetime = 1.6f;
    private System.Collections.IEnumerator Bounce;
    private LTDescr myTween;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Passing false means the tween's completion callback does not run.
        LeanTween.cancel(myTween.id,false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    // Starts a new loop from whatever scale the cancel left.
    myTween = LeanTween.scale(this.gameObject, Vector3.one * 1.2f, bouncetime).setLoopPingPong();

    }

    public void Start()
    {
       myTween= LeanTween.scale(this.gameObject, Vector3.one * 1.2f,bouncetime).setLoopPingPong();

    }
}
