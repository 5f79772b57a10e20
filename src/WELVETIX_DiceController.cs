/*
 * Rolls and animates a die, then passes the result to the board manager. PlaceDie starts a setup
 * coroutine that slides the die to the centre, waits, then shows the icon, two pointing arrows and
 * the die with looping tweens. A press on this object stops that setup if it is still running,
 * hides and resets the prompts, and calls RollDie. RollDie picks the number and starts the
 * animation coroutine, which flips through the Frames sprites and then reports dieResult.
 * OnPointerDown stores RollDie's return value in dieResult, and the animation reads that field
 * only after its first frame delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class WELVETIX_DiceController : MonoBehaviour, IPointerDownHandler
{
    private Image dieImage;
    private Image dieIconImage;
    private IEnumerator RollDieCoroutine;
    private IEnumerator DieSetUpCoroutine;
    private RectTransform dieRect;
    public List<Sprite> Frames = new List<Sprite>();
    public GameObject boardManager;
    [Tooltip("This panel is disabled when the slide pops out.")]
    public Image blankWhitePanel;
    public float ExtraDelayTime;
    private WaitForSeconds extraDelayTimeInSeconds;
    public int dieResult = 1;
    public int fakeDiceRoll; //For debugging and testing.
    /// <summary>
    /// Shared wait of 0.05 s per sprite, so ten Frames take 0.5 s per pass.
    /// </summary>
    WaitForSeconds frameDelay = new WaitForSeconds(0.05f);

    public void Awake()
    {
        dieImage = GetComponent<Image>();
        dieIconImage = transform.GetChild(0).GetComponent<Image>();
        dieRect = this.transform as RectTransform;
        // Built once here, so changing ExtraDelayTime after Awake does not change the setup wait.
        extraDelayTimeInSeconds = new WaitForSeconds(ExtraDelayTime);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stops a setup that is still running, so it cannot show the prompts again after the roll
        // has begun.
        if (DieSetUpCoroutine != null)
        {
            StopCoroutine(DieSetUpCoroutine);
        }
        // dieIconImage's parent is this object, so this turns off presses on the die until
        // DieSetup_coroutine turns them on again.
        dieIconImage.transform.parent.GetComponent<Image>().raycastTarget = false;
        blankWhitePanel.enabled = false;
        // The arrow and die loops must be cancelled before the arrows are repositioned, or the
        // running tweens would keep moving them.
        LeanTween.cancel(this.transform.GetChild(1).gameObject);
        LeanTween.cancel(this.transform.GetChild(2).gameObject);
        LeanTween.cancel(this.transform.GetChild(3).gameObject);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
        (transform.GetChild(1) as RectTransform).anchoredPosition = new Vector2(-380, 0);
        (transform.GetChild(2) as RectTransform).anchoredPosition = new Vector2(450, 0);
        dieResult = RollDie();
    }

    public int RollDie()
    {
        // The integer overload excludes the maximum, so the outcome is 1 to 6.
        int _rolledOutcome = UnityEngine.Random.Range(1, 7);
        RollDieCoroutine = RollDie_coroutine(_rolledOutcome);
        StartCoroutine(RollDieCoroutine);
        return _rolledOutcome;
    }
    private IEnumerator RollDie_coroutine(int _outcome)
    {
        LeanTween.scale(gameObject, Vector3.one, 1f).setLoopPingPong(1).setEaseOutCirc();
        for (int i = 0; i < Frames.Count; i++)
        {
            dieIconImage.sprite = Frames[i];
            yield return frameDelay;
        }
        //Fake animation
        for (int i = 0; i < Frames.Count; i++)
        {
            dieIconImage.sprite = Frames[i];
            yield return frameDelay;
        }
        // Ends on the face for the result: a 4 shows Frames[0] to Frames[3] and stops on
        // Frames[3], so Frames needs at least dieResult sprites.
        if (dieResult < 7)
        {
            for (int i = 0; i < dieResult; i++)
            {
                dieIconImage.sprite = Frames[i];
                yield return frameDelay;
            }
        }

        LeanTween.move(dieRect, new Vector2(700, -200), 0.6f).setEaseInOutExpo();
        // The roll is handed to whatever ICreatePlayers component sits on boardManager.
        boardManager.GetComponent<ICreatePlayers>().ReceiveDiceOrCoinResult(dieResult);
    }

    public void PlaceDie()
    {
        DieSetUpCoroutine = DieSetup_coroutine();
        StartCoroutine(DieSetUpCoroutine);
    }
    public IEnumerator DieSetup_coroutine()
    {
        dieIconImage.transform.parent.GetComponent<Image>().raycastTarget = true;
        blankWhitePanel.enabled = true;
        LeanTween.move(dieRect, Vector3.zero, 1f).setEaseInOutExpo();
        // The total wait before the prompts appear is 0.8 s plus ExtraDelayTime.
        yield return new WaitForSeconds(.8f);
        yield return extraDelayTimeInSeconds;
        transform.GetChild(0).gameObject.SetActive(true);       //Blank Icon
        transform.GetChild(1).gameObject.SetActive(true);       //Left Promt Pointing Arrow
        transform.GetChild(2).gameObject.SetActive(true);       //Right Promt Pointing Arrow
        transform.GetChild(3).gameObject.SetActive(true);       //The Die
        LeanTween.moveX(transform.GetChild(1).gameObject.transform as RectTransform, -450f, 1.2f).setEaseInOutSine().setLoopPingPong(-1);
        LeanTween.moveX(transform.GetChild(2).gameObject.transform as RectTransform, 510f, 1.2f).setEaseInOutSine().setLoopPingPong(-1);
        LeanTween.scale(transform.GetChild(3).gameObject, Vector3.one * 1.14f, 1.2f).setEaseInOutSine().setLoopPingPong(-1);
        // Cleared so that a later press does not try to stop a coroutine that has already
        // finished.
        DieSetUpCoroutine = null;
    }
}
