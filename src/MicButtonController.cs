/*
 * Runs a microphone button with two modes. Single use asks voice recognition to listen for five
 * seconds while a five-second LeanTween fills a green ring and spins a star. Always on toggles
 * continuous listening and swaps the button sprite between green and blue. Starting either mode
 * stops the other: single use switches always on off, and always on cancels the single-use
 * animation. The VoiceRecognition reference is found by tag the first time a mode needs it.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class MicButtonController : MonoBehaviour
{
    public Sprite AlwaysOnGreen, AlwaysOnBlue;
    public Image GreenLoad;
    public int LeanTweenID1, LeanTweenID2;
    public Image AlwaysOnImage;
    public RectTransform starRotator;
    private VoiceRecognition voiceRecognition;

    public bool alwaysOn = false;

    public void Start()
    {
        // With a threshold of 1, only fully opaque pixels of this image take clicks.
        transform.GetChild(1).GetChild(0).GetComponent<Image>().alphaHitTestMinimumThreshold = 1;
    }

    public void HideMicButton()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void ShowMicButton()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
    }


    public void SingleUseMicButtonPressed()
    {
        // Any always-on listening is turned off before a single-use listen starts.
        if (alwaysOn)
        {
            alwaysOn = false;
            AlwaysOnImage.sprite = AlwaysOnBlue;
            voiceRecognition.StopListening();
        }

        // Any earlier single-use tween is cancelled first, so two fills never run at once.
        ResetSingleUseButton();
        if (voiceRecognition == null)
        {
            voiceRecognition = GameObject.FindGameObjectWithTag("VoiceRecognition").GetComponent<VoiceRecognition>();
        }
        voiceRecognition.ListenForFiveSeconds();

        // The tween runs from 0 to 1 over 5 s, the same length as the listen. Its id is stored so
        // ResetSingleUseButton can cancel it.
        LeanTweenID1 = LeanTween.value(GreenLoad.gameObject, FillCircle, 0, 1, 5).
            setOnComplete(DissableGreenRingAndStar).id;

        starRotator.gameObject.SetActive(true);
    }

    private void DissableGreenRingAndStar()
    {
        GreenLoad.fillAmount = 0;
        starRotator.gameObject.SetActive(false);
    }


    private void ResetSingleUseButton()
    {
        LeanTween.cancel(LeanTweenID1);
        LeanTween.cancel(LeanTweenID2);

        starRotator.gameObject.SetActive(false);
    }


    private void FillCircle(float val)
    {
        GreenLoad.fillAmount = val;
        // The star makes one clockwise turn over the fill, and its child turns twice as far. At
        // val 0.5 the star is at -180 degrees and the child at -360.
        starRotator.eulerAngles = Vector3.forward * -360f * val;
        starRotator.transform.GetChild(0).eulerAngles = Vector3.forward * -2f * 360f * val;
    }

    public void AlwayOnButtonPressed()
    {
        if (voiceRecognition == null)
        {
            voiceRecognition = GameObject.FindGameObjectWithTag("VoiceRecognition").GetComponent<VoiceRecognition>();
        }

        alwaysOn = !alwaysOn;
        if (alwaysOn)
        {
            // The ring is cleared and any single-use animation is cancelled before continuous
            // listening begins.
            DissableGreenRingAndStar();
            ResetSingleUseButton();
            AlwaysOnImage.sprite = AlwaysOnGreen;
            voiceRecognition.StartListening();
        }
        else
        {
            AlwaysOnImage.sprite = AlwaysOnBlue;
            voiceRecognition.StopListening();
        }
    }
}
