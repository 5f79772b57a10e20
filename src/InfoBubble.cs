/*
 * Gives hover feedback for a UI element. On pointer enter it grows the element and, if the pointer
 * stays 0.7 seconds, opens infoBubble horizontally, holds it for 3 seconds and shrinks it again.
 * On exit it restores the element's scale and hides the bubble.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InfoBubble : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject infoBubble;
    private const float transformTime = 0.25f;

    private IEnumerator InfoCoroutine;
    private float timecounter;

    public void OnPointerEnter(PointerEventData eventData)
    {
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        MouseEnterAnimation();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MouseExitAnimation();
        StopCoroutine(InfoCoroutine);
        infoBubble.SetActive(false);
        // Collapses the bubble to zero width so the next reveal grows from nothing.
        LeanTween.scaleX(infoBubble, 0, 0.01f);
    }

    private void MouseEnterAnimation()
    {
        LeanTween.scale(gameObject, Vector3.one * 1.1f, transformTime).setEaseInCirc();
    }

    private void MouseExitAnimation()
    {
        LeanTween.scale(gameObject, Vector3.one, transformTime).setEaseInCirc();
    }

    IEnumerator ShowInfo_coroutine()
    {

        timecounter = Time.time;
        // Polls each frame until 0.7 seconds after entry; stopping the coroutine during this loop
        // cancels the reveal.
        while(Time.time < timecounter + 0.7f)
        {
            yield return null;
        }

        infoBubble.SetActive(true);
        LTSeq sequence = LeanTween.sequence();

        sequence.append(LeanTween.scaleX(infoBubble, 1, 0.16f));
        sequence.append(3f);
        sequence.append(LeanTween.scaleX(infoBubble, 0, 0.16f));

        yield return null;
    }
}
