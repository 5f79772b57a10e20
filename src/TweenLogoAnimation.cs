/*
 * Plays a scripted logo intro. StartAnimationCoroutine keeps the running IEnumerator so it can be
 * stopped partway. The coroutine places the pen and schedules most tweens at once with fixed
 * delays. It then waits until the pen's first move completes (ConfirmNextStep sets
 * readyForNextStep) before starting the pen's final move. After further fixed waits, it hides the
 * pen's first child and fades the parent CanvasGroup to 0 over one second.
 */
using System.Collections;
using UnityEngine;

public class TweenLogoAnimation : MonoBehaviour
{
    /// <summary>
    /// Null before the start and again after a full run, so a non-null value means the intro is
    /// still in progress.
    /// </summary>
    public IEnumerator LogoAnimationCoroutine;
    public RectTransform PenEndPosition;

    public RectTransform PenWayPoint1Position;
    public RectTransform Pen;

    public RectTransform PublicationWayPoint1Position;
    public RectTransform publication;
    /// <summary>
    /// Set by the pen tween's completion callback and read by the coroutine's wait loop; reset
    /// after use.
    /// </summary>
    public bool readyForNextStep;
    public GameObject sphere1;
    public GameObject sphere2;
    public GameObject glare;
    public GameObject insideGlare;
    public Transform glareEndPoint;
    public Transform sphereEndPoint;
    public GameObject PenGraphic;
    public GameObject WhitePanelAtStart;
    public RectTransform ValrirexMainLogo;
    public LeanTweenType scaleEaseType;
    /// <summary>
    /// Decides both whether the pen graphic's scale is reset first and whether the pen tilts during
    /// the final move.
    /// </summary>
    public bool rotatePen;
    public void StartAnimationCoroutine()
    { //so that  we can stop it mid way


        LogoAnimationCoroutine = LogoAnimation_coroutine();
        StartCoroutine(LogoAnimationCoroutine);

    }
    public IEnumerator LogoAnimation_coroutine()
    {
        // GetComponentInParent checks this GameObject first, so this uses its own rect width: a
        // width of 1920 gives x = 960 - 548 + 130 = 542.
        Pen.anchoredPosition = new Vector2(transform.GetComponentInParent<RectTransform>().rect.width / 2 - 548f + 130, -135.9f);

        // World-space x gap; it is negative when the waypoint lies left of the pen.
        float initialDist = PenWayPoint1Position.position.x - Pen.transform.position.x;

        // Negated to give a positive duration: an initialDist of -748 gives 2 seconds.
        float penEnteringTime = -initialDist / 374;
        if (!rotatePen)
        {
            PenGraphic.transform.localScale = Vector3.one;


        }
        yield return new WaitForSeconds(.2f);
        Destroy(WhitePanelAtStart);
        // These delays count from this point, after the 0.2 s wait, not from the start of the
        // coroutine.
        LeanTween.move(Pen, PenWayPoint1Position.anchoredPosition, penEnteringTime).setOnComplete(ConfirmNextStep).setDelay(.5f);
        publicationmovementTweenID = LeanTween.move(publication, PublicationWayPoint1Position.anchoredPosition, 1.7f).setDelay(3.7f).setEase(LeanTweenType.clamp).id;
        LeanTween.scale(publication, Vector3.one * .83f, 1.4f).setDelay(4f).setEase(scaleEaseType);
        LeanTween.move(glare, glareEndPoint, 3f).setDelay(5.5f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.rotateZ(glare, 90, 3.2f).setDelay(5.5f).setEase(LeanTweenType.easeOutSine);
        LeanTween.move(sphere1, sphereEndPoint, 2f).setDelay(5.5f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.move(sphere2, sphereEndPoint, 2.2f).setDelay(5.6f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.alpha(glare.GetComponent<RectTransform>(), 1, .3f).setDelay(5.6f);
        LeanTween.scale(insideGlare, Vector3.one * 1.3f, .6f).setEase(LeanTweenType.easeInBounce).setDelay(5.6f);
        // A float passed to append adds a pause: 5.4 s, then steps of 2.7, 0.6, 0.1, 0.1, 0.6, 0.7
        // and 0.6, ending about 10.8 s in.
        LTSeq glareTween = LeanTween.sequence(true);
        glareTween.append(5.4f);
        glareTween.append(LeanTween.scale(glare, Vector3.one * 1.3f, 2.7f).setEase(LeanTweenType.easeOutQuad));
        glareTween.append(LeanTween.scale(glare, Vector3.zero, .6f).setEase(LeanTweenType.easeInQuad));
        glareTween.append(LeanTween.scale(insideGlare, Vector3.zero, .1f));
        glareTween.append(LeanTween.color(glare.GetComponent<RectTransform>(), Color.yellow, .1f));
        glareTween.append(LeanTween.scale(glare, Vector3.one * .2f, .6f).setEase(LeanTweenType.easeOutQuad));
        glareTween.append(.7f);
        glareTween.append(LeanTween.scale(glare, Vector3.zero, .6f).setEase(LeanTweenType.easeOutQuad));

        // Sphere 1 fades in from 5.4 s over 1.1 s and fades out by 7.0 s.
        LTSeq sphereTween = LeanTween.sequence(true);
        sphereTween.append(5.4f);
        sphereTween.append(LeanTween.alpha(sphere1.GetComponent<RectTransform>(), 1f, 1.1f).setEase(LeanTweenType.easeOutQuad));
        sphereTween.append(LeanTween.alpha(sphere1.GetComponent<RectTransform>(), 0f, .5f).setEase(LeanTweenType.easeInQuad));

        LTSeq sphere2Tween = LeanTween.sequence(true);
        sphere2Tween.append(5.4f);
        sphere2Tween.append(LeanTween.alpha(sphere2.GetComponent<RectTransform>(), .8f, 1.2f).setEase(LeanTweenType.easeOutQuad));
        sphere2Tween.append(LeanTween.alpha(sphere2.GetComponent<RectTransform>(), 0, .6f).setEase(LeanTweenType.easeInQuad));

        LeanTween.scale(sphere1, Vector3.one * 2f, .6f).setEase(LeanTweenType.easeInOutSine).setDelay(5.7f);
        // The 6.3 s delay starts this shrink just as the 0.6 s growth above ends.
        LeanTween.scale(sphere1, Vector3.one * .7f, 1f).setEase(LeanTweenType.easeInOutSine).setDelay(5.7f + .6f);
        LeanTween.scale(sphere2, Vector3.one * 2f, .6f).setEase(LeanTweenType.easeInOutSine).setDelay(5.7f);
        LeanTween.scale(sphere2, Vector3.one * .7f, .6f).setEase(LeanTweenType.easeInOutSine).setDelay(5.7f + .6f);


        // Polls once per frame; if the pen's first tween never completes, the coroutine stays
        // here.
        while (!readyForNextStep)
        {

            yield return null;
        }
        readyForNextStep = false;
        if (rotatePen)
        {
            LeanTween.rotateZ(Pen.gameObject, 20, .6f);
            LeanTween.rotateZ(Pen.gameObject, 0, .2f).setDelay(2.6f);

        }





        // With rotatePen set, the tilt back and the graphic scale both start 2.6 s into this 3 s
        // move.
        LeanTween.move(Pen, PenEndPosition.anchoredPosition, 3f);

        LeanTween.scale(PenGraphic, Vector3.one, .2f).setDelay(2.6f);

        // 3.3 s is 0.3 s after the final move ends.
        yield return new WaitForSeconds(0.7f + 2.6f);


        Pen.transform.GetChild(0).gameObject.SetActive(false);

        // A further 6.6 s passes before the one-second fade.
        yield return new WaitForSeconds(6.6f);

        LeanTween.alphaCanvas(transform.parent.GetComponent<CanvasGroup>(), 0, 1f);

        LogoAnimationCoroutine = null;
    }

    public void ConfirmNextStep()
    {
        readyForNextStep = true;
    }

    private int publicationmovementTweenID = -1;

    protected void OnRectTransformDimensionsChange()
    {
    }

}
