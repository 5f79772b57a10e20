/*
 * Countdown timer panel. Dragging over the digits sets minutes and seconds while stopped;
 * StartTimer starts or pauses a coroutine that counts them down once per second. At zero, a shake
 * animation and sound play, and the digits return to the panel. While the timer runs, ToggleTimer
 * docks the digits into the toolbar beside the timer button and slides the panel away; toggling
 * again brings them back. startingMinutes and startingSeconds hold both the chosen time and the
 * live remaining time. isTimerOn gates dragging, the custom cursor and the docking behaviour.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

    [SerializeField] private GameMaster gameMaster;
    /// <summary>
    /// Remaining minutes. The countdown changes this value, so a pause keeps progress. Dragging
    /// limits it to 0 to 99.
    /// </summary>
    [SerializeField] private int startingMinutes;
    /// <summary>
    /// Remaining seconds. Dragging allows 0 to 60; the countdown wraps from 0 to 59.
    /// </summary>
    [SerializeField] private int startingSeconds;

    [SerializeField] TMP_Text timerTextMinutes;
    [SerializeField] TMP_Text timerTextSeconds;

    /// <summary>
    /// Pointer position at the last drag sample, seeded by Clicked.
    /// </summary>
    Vector3 StartPos;

    /// <summary>
    /// Pointer samples in each direction; every third sample moves the value by one.
    /// </summary>
    int plusCounter = 0;
    int minusCounter = 0;

    IEnumerator TimerCoroutine;

    [SerializeField]
    AudioClip TimeIsUpSound;
    [SerializeField]
    NonDrawingGraphic timerButton;

    [SerializeField]
    TMP_Text StartButtonText;
    [SerializeField]
    Image StartButton;
    [SerializeField]
    Image ResetButton;

    [SerializeField]
    Vector2 hotSpot = Vector2.zero;
    [SerializeField]
    Texture2D cursorTexture;

    [SerializeField]
    CursorMode cursorMode;

    public bool isTimerOn;

    [SerializeField]
    Canvas timerCanvas;

    [SerializeField]
    GameObject minutesSecondsOBJ;

    [SerializeField]
    GameObject ToolBarReferencePoint;
    /// <summary>
    /// Panel's local position, saved before it slides away and restored when it returns.
    /// </summary>
    [SerializeField]
    Vector3 TimepPanelLastPosition;

    [SerializeField]
    LeanTweenType easeTypeIN;
    [SerializeField]
    LeanTweenType easeTypeOUT;

    [SerializeField]
    float transitionTime = 1;

    /// <summary>
    /// Decrements first, then waits. From 1:00, minutes drop to 0, seconds become 59 and show at
    /// once, then 58 one second later. The loop ends when both reach 0.
    /// </summary>
    IEnumerator TimerCountDown_coroutine()
    {
        while (startingMinutes != 0 || startingSeconds != 0)
        {
            if (startingSeconds == 0)
            {
                startingMinutes--;
                timerTextMinutes.text = startingMinutes.ToString();
                DisplayMinutes();
                startingSeconds = 59;
            }
            else
            {
                startingSeconds--;
            }

            DisplaySeconds();

            yield return new WaitForSeconds(1);
        }
        // At 0:00, Start and Reset stop taking clicks until a drag sets a nonzero time.
        StartButtonText.text = "Start";
        isTimerOn = false;
        StartButton.raycastTarget = false;
        StartCoroutine(TimerFinished_coroutine());
        ResetButton.raycastTarget = false;
    }
    /// <summary>
    /// Blocks the timer button during the shake. The sequence tilts each digit, wiggles each 16
    /// times, pauses 1.6 s and settles. After 2.1 s the angles are snapped to zero so the digits
    /// end upright wherever the tweens stopped.
    /// </summary>
    IEnumerator TimerFinished_coroutine()
    {
        timerButton.raycastTarget = false;

        LTSeq sequence = LeanTween.sequence(true);
        sequence.append(LeanTween.rotate(minutesSecondsOBJ.transform.GetChild(0).gameObject, new Vector3(0, 35f, -35), 0.06f));
        sequence.append(LeanTween.rotate(minutesSecondsOBJ.transform.GetChild(1).gameObject, new Vector3(0, 35f, -35), 0.06f));
        sequence.append(LeanTween.rotate(minutesSecondsOBJ.transform.GetChild(0).gameObject, new Vector3(0, -35f, 35), 0.1f).setLoopCount(16));
        sequence.append(LeanTween.rotate(minutesSecondsOBJ.transform.GetChild(1).gameObject, new Vector3(0, -35f, 35), 0.1f).setLoopCount(16));
        sequence.append(1.6f);
        sequence.append(LeanTween.rotate(minutesSecondsOBJ.transform.GetChild(0).gameObject, new Vector3(0, 0, 0), 0.1f).setEaseOutSine());
        sequence.append(LeanTween.rotate(minutesSecondsOBJ.transform.GetChild(1).gameObject, new Vector3(0, 0, 0), 0.12f).setEaseOutBack());

        // Needs an AudioSource on this object.
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(TimeIsUpSound);
        yield return new WaitForSeconds(2.1f);




        minutesSecondsOBJ.transform.GetChild(0).transform.eulerAngles = Vector3.zero; ;
        minutesSecondsOBJ.transform.GetChild(1).transform.eulerAngles = Vector3.zero; ;

        timerButton.raycastTarget = true;

        // Shrinks the toolbar socket back to width 116 and recentres the timer button.
        LeanTween.value(timerButton.transform.parent.GetComponent<RectTransform>().sizeDelta.x, 116, 0.3f).setOnUpdate(ResizeSocket);
        LeanTween.moveLocalX(timerButton.gameObject, 0f, 0.3f);


        // Puts the digits back under the panel with the same layout that AnimateClockToTimerPanel
        // uses.
        minutesSecondsOBJ.transform.SetParent(this.gameObject.transform.GetChild(0).transform, true);
        minutesSecondsOBJ.GetComponent<RectTransform>().localScale = Vector3.one;
        minutesSecondsOBJ.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -3, 0);
        LeanTween.moveLocalX(minutesSecondsOBJ.transform.GetChild(0).gameObject, -76f, transitionTime);
        LeanTween.moveLocalX(minutesSecondsOBJ.transform.GetChild(1).gameObject, 76f, transitionTime);
        LeanTween.moveLocalY(minutesSecondsOBJ.transform.GetChild(1).gameObject, 11f, transitionTime);
        LeanTween.moveLocalY(minutesSecondsOBJ.transform.GetChild(0).gameObject, 11f, transitionTime);

        this.gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition = TimepPanelLastPosition;


    }

    /// <summary>
    /// Each call is one sample. Pointer movement down counts toward a decrease; any other case,
    /// including no movement, counts toward an increase. Example: three upward samples with minutes
    /// at 5 give 6. Counters persist between drags. Returns whether the value changed, so callers
    /// redraw only then.
    /// </summary>
    public bool DragFloat(bool isMinutes)
    {
        int countTick = 0;
        bool tick = false;

        if (StartPos.y > Input.mousePosition.y)
        {
            minusCounter++;

            if (minusCounter == 3)
            {
                countTick--;
                minusCounter = 0;
                tick = true;
            }

        }
        else
        {
            plusCounter++;

            if (plusCounter == 3)
            {
                countTick++;
                plusCounter = 0;
                tick = true;
            }
        }

        // Updated each call, so direction is judged against the previous sample.
        StartPos = Input.mousePosition;

        if (tick == true)
        {
            if (isMinutes)
            {

                startingMinutes += countTick; startingMinutes = Mathf.Clamp(startingMinutes, 0, 99);
            }
            else
            {
                startingSeconds += countTick; startingSeconds = Mathf.Clamp(startingSeconds, 0, 60);
            }

        }
        return tick;
    }


    /// <summary>
    /// Toggles between running and paused. Starting saves the panel position and builds a new
    /// coroutine from the current field values, so a later start resumes where the pause left off.
    /// </summary>
    public void StartTimer()
    {
        if (isTimerOn == false)
        {
            TimepPanelLastPosition = this.gameObject.transform.GetChild(0).gameObject.transform.localPosition;
            TimerCoroutine = TimerCountDown_coroutine();
            StartCoroutine(TimerCoroutine);

            isTimerOn = true;
            StartButtonText.text = "Pause";
        }
        else
        {
            StopCoroutine(TimerCoroutine);
            isTimerOn = false;
            StartButtonText.text = "Continue";
        }


    }
    /// <summary>
    /// The value only changes while stopped. Start and Reset clickability is then refreshed every
    /// call: both are blocked at 0:00.
    /// </summary>
    public void TimeDrag(bool isMinutes)
    {
        if (isTimerOn == false)
        {
            if (isMinutes)
            {
                if (DragFloat(isMinutes)) { DisplayMinutes(); }
            }
            else
            {
                if (DragFloat(isMinutes)) { DisplaySeconds(); }
            }
        }

        if (startingMinutes == 0 && startingSeconds == 0)
        {
            StartButton.raycastTarget = false;
            ResetButton.raycastTarget = false;
            return;

        }
        else
        {
            if (StartButton.raycastTarget == false)
            {
                StartButton.raycastTarget = true;
                ResetButton.raycastTarget = true;
            }


        }
    }



    /// <summary>
    /// Pads single digits, so 7 shows as "07".
    /// </summary>
    void DisplayMinutes()
    {
        if (startingMinutes < 10)
        {
            timerTextMinutes.text = "0" + startingMinutes.ToString();
        }
        else
        {
            timerTextMinutes.text = startingMinutes.ToString();
        }
    }

    void DisplaySeconds()
    {
        if (startingSeconds < 10)
        {
            timerTextSeconds.text = "0" + startingSeconds.ToString();
        }
        else
        {
            timerTextSeconds.text = startingSeconds.ToString();
        }


    }



    public void Clicked()
    {
        StartPos = Input.mousePosition;

    }
    public void CursorEntered()
    {

        if (isTimerOn == false)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }
    /// <summary>
    /// The custom cursor stays while the button is held, so a drag leaving the area keeps it;
    /// MouseReleased clears it.
    /// </summary>
    public void CursorExit()
    {
        if (!Input.GetMouseButton(0))
        {
            Cursor.SetCursor(null, Vector2.zero, cursorMode);

        }
    }

    public void MouseReleased()
    {
        Cursor.SetCursor(null, Vector2.zero, cursorMode);

    }

    /// <summary>
    /// Zeroes both the fields and the display, then stops any running countdown.
    /// </summary>
    public void ResetTimer()
    {
        isTimerOn = false;
        timerTextSeconds.text = "00";
        timerTextMinutes.text = "00";
        startingMinutes = 0;
        startingSeconds = 0;
        StartButtonText.text = "Start";
        StartButton.raycastTarget = false;
        ResetButton.raycastTarget = false;
        if (TimerCoroutine != null)
        {
            StopCoroutine(TimerCoroutine);
        }
    }
    public void ClosePanel()
    {
        ToggleTimer();
    }
    /// <summary>
    /// worldPositionStays keeps the digits in place on screen at reparenting; they then tween into
    /// the toolbar at 0.6 scale. The panel slides right by half this object's width plus half its
    /// own width plus 10. With widths 800 and 400, that is 610. This takes half of transitionTime,
    /// then DisablePanel hides it.
    /// </summary>
    public void AnimateClockToToolBar()
    {

        minutesSecondsOBJ.transform.SetParent(ToolBarReferencePoint.transform, true);
        LeanTween.scale(minutesSecondsOBJ, Vector3.one * 0.6f, transitionTime);
        LeanTween.moveLocalX(minutesSecondsOBJ.transform.GetChild(0).gameObject, -262.49f, transitionTime);
        LeanTween.moveLocalY(minutesSecondsOBJ.transform.GetChild(1).gameObject, -44f, transitionTime);
        LeanTween.moveLocalY(minutesSecondsOBJ.transform.GetChild(0).gameObject, -44f, transitionTime);
        LeanTween.moveLocalX(minutesSecondsOBJ.transform.GetChild(1).gameObject, -156f, transitionTime);
        LeanTween.scale(minutesSecondsOBJ.transform.GetChild(0).gameObject, Vector3.one, transitionTime);
        LeanTween.scale(minutesSecondsOBJ.transform.GetChild(1).gameObject, Vector3.one, transitionTime);


        LeanTween.moveLocal(minutesSecondsOBJ, Vector3.zero, transitionTime).setEase(easeTypeIN);




        TimepPanelLastPosition = this.gameObject.transform.GetChild(0).gameObject.transform.localPosition;
        LeanTween.moveLocalX(this.gameObject.transform.GetChild(0).gameObject, ((this.gameObject.GetComponent<RectTransform>().sizeDelta.x / 2) + (this.gameObject.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x / 2)) + 10, transitionTime / 2).setEaseInBack().setOnComplete(DisablePanel);



    }


    /// <summary>
    /// Reverses AnimateClockToToolBar. The panel is enabled before it slides back to the saved x,
    /// so the move is visible.
    /// </summary>
    public void AnimateClockToTimerPanel()
    {
        minutesSecondsOBJ.transform.SetParent(this.gameObject.transform.GetChild(0).transform, true);
        LeanTween.scale(minutesSecondsOBJ, Vector3.one, transitionTime);
        LeanTween.moveLocalX(minutesSecondsOBJ.transform.GetChild(0).gameObject, -76f, transitionTime);
        LeanTween.moveLocalX(minutesSecondsOBJ.transform.GetChild(1).gameObject, 76f, transitionTime);
        LeanTween.moveLocalY(minutesSecondsOBJ.transform.GetChild(1).gameObject, 11f, transitionTime);
        LeanTween.moveLocalY(minutesSecondsOBJ.transform.GetChild(0).gameObject, 11f, transitionTime);
        LeanTween.moveLocal(minutesSecondsOBJ, new Vector3(150f, 147, 0), transitionTime).setEase(easeTypeOUT);
        LeanTween.scale(minutesSecondsOBJ.transform.GetChild(0).gameObject, Vector3.one * 1.2f, transitionTime);
        LeanTween.scale(minutesSecondsOBJ.transform.GetChild(1).gameObject, Vector3.one * 1.2f, transitionTime);


        EnablePannel();

        LeanTween.moveLocalX(this.gameObject.transform.GetChild(0).gameObject, TimepPanelLastPosition.x, transitionTime);




    }
    /// <summary>
    /// Hides the canvas and stops it blocking raycasts, without deactivating the object.
    /// </summary>
    public void DisablePanel()
    {
        this.gameObject.GetComponent<Canvas>().enabled = false;
        this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void EnablePannel()
    {
        this.gameObject.GetComponent<Canvas>().enabled = true;
        this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    /// <summary>
    /// Acts on the Timer on timerCanvas. If the panel is visible and running, the clock docks to
    /// the toolbar; if visible and stopped, the panel just hides. If hidden and running, the clock
    /// undocks; if hidden and stopped, the panel just shows.
    /// </summary>
    public void ToggleTimer()
    {

        if (timerCanvas.enabled == true)
        {
            if (timerCanvas.GetComponent<Timer>().isTimerOn == true)
            {

                timerCanvas.GetComponent<Timer>().AnimateClockToToolBar();
                // The toolbar timer button moves to x -63 while its socket
                // widens to 230 to fit the docked digits.
                LeanTween.moveLocalX(ButtonActions.UIButtons[(int)UIButton.Timer], -63f, 1f);
                LeanTween.value(ButtonActions.UIButtons[(int)UIButton.Timer].transform.parent.GetComponent<RectTransform>().sizeDelta.x, 230f, 0.3f).setOnUpdate(ResizeSocket);


            }
            else
            {

                timerCanvas.enabled = false;
                timerCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }

        }
        else
        {
            if (timerCanvas.GetComponent<Timer>().isTimerOn == true)
            {
                timerCanvas.GetComponent<Timer>().AnimateClockToTimerPanel();
                // Returns the toolbar button to x -0.9 and its socket to width 116.
                LeanTween.moveLocalX(ButtonActions.UIButtons[(int)UIButton.Timer], -0.9f, 0.4f);
                LeanTween.value(ButtonActions.UIButtons[(int)UIButton.Timer].transform.parent.GetComponent<RectTransform>().sizeDelta.x, 116f, 0.3f).setOnUpdate(ResizeSocket);
            }
            else
            {

                timerCanvas.enabled = true;
                timerCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
        }
    }
    /// <summary>
    /// LeanTween.value callback. Sets the socket width to the tweened value with a fixed height of
    /// 85.7.
    /// </summary>
    public void ResizeSocket(float val)
    {
        ButtonActions.UIButtons[(int)UIButton.Timer].transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(val, 85.7f);
    }
}
