using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using System;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;


/// <summary>
/// Controls things like play,stop, caption display and interaction, slider etc
/// </summary>
public class ShowVideoManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public AVController AVcontroller;
    public VideoPlayer videoPlayer; // Reference to the video player
    public Slider slider;
    public GameObject SliderBlocker;    // used to show that the slider is not draggable
    public TextAsset captionsTextAsset;
    public VideoClip videoClip;
    public AudioClip audioClip;
    public AudioSource audioSource;
    public AudioMixer audioMixer;
    public AudioMixerGroup masterGroup;
    public GameObject videoPlayerPanel;



    public string[] CaptionsLines;
    public float[] CaptionTimes;

    public TMP_Text displaySpeed;
    public TMP_Text captions;        // captions that are shown during playback 
    public TMP_Text displayMinutes;  // min to show for playback towards the end
    public TMP_Text displaySeconds;  // sec to show for playback towards the end

    public int captionIndex = 0;

    public string[] AllLines;

    // Hold the iterator of the PlayCaptions_coroutine so it can be stopped if needed
    IEnumerator CaptionsCoroutine;

    // Hold the iterator of SliderActive_coroutine so it can be stopped if needed
    IEnumerator SliderActiveCoroutine;

    public double VideoTime;

    public bool isCaptionsAvailable;   // to see in checking button if they should be displayed
    public bool isFirstLoadDone;       // set once the video has been prepared

    public int videoPlayedSeconds;      // to store video played for communication with other classes
    public int captionMinutes = 0;

    public float captionTotalInSeconds;

    public RectTransform blackScreen;
    public RectTransform videoScreen;

    public GameObject fullBlackScreen;
    public Canvas PopUpCanvas;

    public Image playPauseDisplayImage;
    public Sprite playDisplaySprite;
    public Sprite pauseDisplaySprite;
    public float volume = 1;

    public bool captionsAreOn = true;
    public bool CalculateSlider = true;
    /// <summary>
    /// Addressables and their handlers
    /// when a video or audio is requested from the server for memory and loading we use the handlers
    /// as the object reference.
    /// </summary>
    [SerializeField]
    AsyncOperationHandle<VideoClip> videoHandle;

    [SerializeField]
    AsyncOperationHandle<AudioClip> audioHandle;



    [SerializeField]
    TMP_Text loadingText;

    WaitForSeconds pointOne = new WaitForSeconds(.1f);

    // Use this for initialization
    public void Start()
    {
        playPauseDisplayImage.CrossFadeAlpha(0f, 0, true);
    }


    // This is called by a variety of scripts (when the cross if clicked for instance) 
    // when a window is closed it deletes the canvases of the videos.
    // this part restarts and rebuilds the components of the canvas as needed.
    public void InstantiateCanvas()
    {

        videoPlayer.SetDirectAudioVolume(0, volume);
        videoPlayer.targetTexture.Release();

        // empty the video memory for safety
        ClearVideoMemory();


        StartCoroutine(LoadVideo_coroutine());

    }


    public void ClearVideoMemory()
    {
        captionsAreOn = true;
        isFirstLoadDone = false;

        audioClip = null;
        videoClip = null;
        videoPlayer.clip = null;

        if (videoHandle.IsValid() == true)
        {
            Addressables.Release(videoHandle);
        }

        if (audioHandle.IsValid() == true)
        {
            Addressables.Release(audioHandle);
        }



    }
    /// <summary>
    /// Loads the lesson's video and its separate audio track through Addressables, shows a combined
    /// percentage while waiting, then assigns the clips and prepares the player.
    /// </summary>
    IEnumerator LoadVideo_coroutine()
    {

        loadingText.enabled = true;
        loadingText.text = "Loading 0%";
        // ask for the video 
        audioHandle = SceneDetails.moduleLinks.ReturnVideoAudio().LoadAssetAsync<AudioClip>();
        videoHandle = SceneDetails.moduleLinks.ReturnVideo().LoadAssetAsync<VideoClip>();

        int counter = 0;
        string dots = " ";
        // Whilst it's still loading...
        while (!videoHandle.IsDone || !audioHandle.IsDone)
        {

            // The counter is pre-incremented, so it never equals 0 here and the dots only change
            // at 4, 8 and 12 polls (about 0.4 s apart).
            switch (++counter)
            {
                case 0:
                    dots = "";
                    break;
                case 4:
                    dots = ".";
                    break;
                case 8:
                    dots = "..";
                    break;
                case 12:
                    dots = "...";
                    break;
            }
            if ((counter == 12)) { counter = 0; }

            // Each handle contributes half of the total, e.g. video at 0.6 and audio at 1.0 gives
            // 30 + 50 = 80%.
            loadingText.text = "Loading " + ((videoHandle.PercentComplete * 50) + ((audioHandle.PercentComplete * 50))).ToString() + "% " + dots;





            // ...wait 0.1f till you check again
            yield return pointOne;

        }


        videoClip = videoHandle.Result;
        loadingText.enabled = false;
        loadingText.text = "Loading 0%";


        audioClip = audioHandle.Result;
        yield return null;
    

    videoPlayer.clip = videoClip;


        audioSource.clip = audioClip;

        videoPlayer.time = 0;
        videoPlayer.SetDirectAudioVolume(0, volume);
        // Prepare is asynchronous; FirstPlayingOfVideo polls isPrepared and only then sets
        // isFirstLoadDone, which PlayWhenReady waits on.
        videoPlayer.Prepare();
        StartCoroutine(FirstPlayingOfVideo());
    }

    public void StartTheVideoCoroutine()
    {
        StartCoroutine(PlayWhenReady());

    }

    public IEnumerator PlayWhenReady()
    {
        while (isFirstLoadDone == false)
        {
            yield return null;
            print("waiting to be ready");
        }
        PlayVideo();
    }

    IEnumerator FirstPlayingOfVideo()
    {


        while (videoPlayer.isPrepared == false)
        {

            yield return null;

        }

        isFirstLoadDone = true;


        // In the small window the prepared video is stopped rather than left ready to run.
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.SmallWindow)
        {
            StopVideo();
        }

        yield break;
    }
    // Seek out the slider and set the value every 0.2 seconds
    IEnumerator SliderActive_coroutine()
    {

        while (videoPlayer.isPlaying == false)
        {
            yield return null;
        }


        while (videoPlayer.isPlaying == true)
        {

            if (videoPlayer.isPlaying == true)
            {
                DisplayTime();
            }
            if (CalculateSlider == true)
            {
                // The slider holds a 0-1 fraction: frame 450 of 900 frames gives 0.5. PlayVideo
                // and the seek handlers multiply it back by frameCount.
                slider.value = (float)((double)videoPlayer.frame / (double)(videoPlayer.clip.frameCount));
              // geting the frames and dividing them by all the frames gets a value between 0-1 for the slider
            yield return new WaitForSeconds(0.2f);
            }

        }

    }

    void DisplayTime()
    {
      // get the current playtime of the video and show it in minutes and seconds
        displayMinutes.text = Mathf.Floor((int)videoPlayer.time / 60).ToString("0");
        // Whole seconds only, e.g. 125.7 s shows minutes "2" and seconds "05".
        displaySeconds.text = ((int)videoPlayer.time % 60).ToString("00");
    }

    void EndOfVideo(VideoPlayer vp) // This is called when the video has played through in its entirety
    {
        AVcontroller.StopButtonPressed();
        slider.value = 0f;
  
    }

    /// <summary>
    /// plays the video and all of its extras
    /// </summary>
    public void PlayVideo()
    {
        videoPlayer.SetDirectAudioVolume(0, volume);
        slider.GetComponent<Slider>().interactable = true;
        SliderBlocker.SetActive(false);


        // this is to re-play the video if it was paused.
        // it doesn't restart, but plays from the time set by the slider.
        float RepositionVideoFloat = (slider.value * videoPlayer.frameCount);
        videoPlayer.frame = (long)RepositionVideoFloat;

        // Audio is a separate AudioSource and is not seeked here; it resumes from wherever it was
        // paused.
        audioSource.Play();
        videoPlayer.Play();
        SliderActiveCoroutine = SliderActive_coroutine();
        StartCoroutine(SliderActiveCoroutine);

        // in case there are any captions this is the place to start them

        videoPlayer.loopPointReached+= EndOfVideo;
  

        // The null check on CaptionsCoroutine keeps a second caption loop from starting while one
        // is already running.
        if (SceneDetails.moduleLinks.ReturnCaptions_TXT() != null && CaptionsCoroutine == null && captionsAreOn == true)
        {
            CaptionsCoroutine = PlayCaptions_coroutine();
            StartCoroutine(CaptionsCoroutine);
        }

    }

    /// <summary>
    /// stops the video and likes captions and audio
    /// </summary>
    //----------------------------------------------------------------------
    public void PauseVideo()
    {



        slider.GetComponent<Slider>().interactable = false;
        SliderBlocker.SetActive(true);

        videoPlayer.Pause();
        audioSource.Pause();

        if (SliderActiveCoroutine != null)
        {
            StopCoroutine(SliderActiveCoroutine);
            SliderActiveCoroutine = null;
        }

        if (CaptionsCoroutine != null)
        {
            StopCoroutine(CaptionsCoroutine);
            CaptionsCoroutine = null;
        }

      
    }



    /// <summary>
    /// Stop all in a video
    /// </summary>
    public void StopVideo()
    {
        // turn off movement for the slider
        slider.GetComponent<Slider>().interactable = false;
        SliderBlocker.SetActive(true);
        
        
        
        videoPlayer.Stop();
        audioSource.Stop();
        // Resetting audio time keeps the separate track aligned with frame 0 for the next play.
        audioSource.time = 0;


        videoPlayer.frame = 0;
        slider.value = 0;
        videoPlayer.targetTexture.Release();
        displayMinutes.text = "0";
        displaySeconds.text = "00";

        if (SliderActiveCoroutine != null) { StopCoroutine(SliderActiveCoroutine); }  // Stop the slider from moving any more

        if (CaptionsCoroutine != null)
        {
            StopCoroutine(CaptionsCoroutine);
            CaptionsCoroutine = null;

        }
        captions.text = "";


    }




    public void ScreenClicked()
    {
        if (videoPlayer.isPlaying)
        {
            gameMaster.PauseButtonPressed();
            playPauseDisplayImage.sprite = pauseDisplaySprite;
        }
        else
        {
            AVcontroller.PlayButtonPressed();
            playPauseDisplayImage.sprite = playDisplaySprite;

        }
        DisplayPausePlayIndication();

    }

    void DisplayPausePlayIndication()
    {
        playPauseDisplayImage.gameObject.transform.localScale = Vector3.one;


        playPauseDisplayImage.CrossFadeAlpha(0.8f, 0.0f, true);
        playPauseDisplayImage.CrossFadeAlpha(0f, .8f, true);

        LeanTween.scale(playPauseDisplayImage.gameObject, Vector3.one * 1.2f, .8f);

    }
    /// <summary>
    /// THIS PLAYS CAPTIONS
    /// </summary>
    public IEnumerator PlayCaptions_coroutine()
    {
        // the captions are seperate along their lines
        // so the array knows lines from 0 to maxlines
        // the trick is to create a seperate array that saves the seconds the caption should appear.
        // Then you can run a loop that when it hits a value it is supposed to it shows the line


        yield return new WaitForSeconds(0.1f);

        while (videoPlayer.isPlaying == false)
        {
            yield return null;
        }
        CalculateTheCaptionIndex();


        // Starts from the first caption time even though CalculateTheCaptionIndex has run, because
        // that method always leaves captionIndex at 0.
        captionTotalInSeconds = CaptionTimes[0];

        yield return null;






        while (videoPlayer.isPlaying == true)
        {
            if (videoPlayer.time >= captionTotalInSeconds)
            {
                // Advances past every caption whose start time has passed, then steps back one when
                // it went one past, to a caption not yet started, so the shown line is the last one
                // already started. The Length check stops it at the final line, which once started
                // is shown without stepping back.
                while (videoPlayer.time > captionTotalInSeconds)
                {
                    if (CaptionsLines.Length - 1 <= captionIndex) { break; }
                    captionIndex++;
                    captionTotalInSeconds = CaptionTimes[captionIndex];
                }
                if (captionIndex > 0 && videoPlayer.time < captionTotalInSeconds)
                {
                    captionIndex--;
                }

      

                captionTotalInSeconds = CaptionTimes[captionIndex];

                captions.text = CaptionsLines[captionIndex];

            }
          


            yield return null;
        }


    }

    private void CalculateTheCaptionIndex()
    {
        // The loop finds the last caption starting before the current time, but the assignment
        // after it always overwrites the result with 0.
        for (int loop = 0; loop < CaptionsLines.Length; loop++)
        {
            captionTotalInSeconds = CaptionTimes[loop];
            if (captionTotalInSeconds > videoPlayer.time)
            {
                if (loop == 0)
                {
                    captionIndex = loop; break;
                }
                else { captionIndex = loop - 1; break; };
            }
        }
        captionIndex = 0;
    }

    public void PlayCaptions()
    {
        if (videoPlayer.isPlaying)
        {
            CaptionsCoroutine = PlayCaptions_coroutine();
            StartCoroutine(CaptionsCoroutine);
        }
        captions.alpha = 1;
        captionsAreOn = true;
    }

    public void StopCaptions()
    {
        // stop the captions for the coming section and destroy
        // all ready shown captions visually
        if (videoPlayer.isPlaying)
        {
            // Only stopped while playing; when paused, PauseVideo has already stopped and cleared
            // the coroutine.
            StopCoroutine(CaptionsCoroutine);
            captions.text = "";
            CaptionsCoroutine = null;
        }
        captions.alpha = 0;

        captionsAreOn = false;
    }
    
    #region Slider Functions

  

    /// <summary>
    /// function that reacts when the slider is changed
    /// </summary>
    public void SliderDragged()
    {
        captions.text = "";
        // allowing the user to move the slider knowing that the right frames will be shown
        float RepositionVideoFloat = slider.value * (float)videoPlayer.frameCount;
        videoPlayer.frame = (long)RepositionVideoFloat;
        
        displayMinutes.text = Mathf.Floor((int)videoPlayer.time / 60).ToString("0");
        displaySeconds.text = ((int)videoPlayer.time % 60).ToString("00");

        Canvas.ForceUpdateCanvases();
    }



    /// <summary>
    /// When the slider is pressed stop the coroutines that deal with its movement
    /// </summary>
    public void PointerDownOnSlider()
    {
        StopCoroutine(SliderActiveCoroutine);

        if (CaptionsCoroutine != null)
        {
            StopCoroutine(CaptionsCoroutine);
        }
    // Pause rather than Stop while dragging: Stop would rewind and unprepare the player, losing
    // the frame the drag sets; Play in PointerUpOnSlider resumes from that frame.
    videoPlayer.Pause();
       
    }
    /// <summary>
    /// When the slider is realeased set the values and display them
    /// </summary>
    public void PointerUpOnSlider()
    {
    

        displayMinutes.text = Mathf.Floor((int)videoPlayer.time / 60).ToString("0");
        displaySeconds.text = ((int)videoPlayer.time % 60).ToString("00");
       
        captions.text = "";
        SliderActiveCoroutine = SliderActive_coroutine();
        StartCoroutine(SliderActiveCoroutine);

        // This just makes sure that the captions will start again if they had been playing before
        if (SceneDetails.moduleLinks.ReturnCaptions_TXT() != null)
        {
            captionIndex = 0;
            CalculateTheCaptionIndex();
            CaptionsCoroutine = PlayCaptions_coroutine();
            StartCoroutine(CaptionsCoroutine);
        }

        audioSource.Stop();
        // Audio is positioned by clip length rather than frames: 0.5 of a 120 s clip starts at 60
        // s.
        audioSource.time = (slider.value *audioClip.length);


        videoPlayer.Play();
        audioSource.Play();
        Canvas.ForceUpdateCanvases();
    }

    public void SliderBackgroundPointerDown()
    {


        StartCoroutine(SliderBackgroundPointerDown_coroutine());
    }

    IEnumerator SliderBackgroundPointerDown_coroutine()
    {
        StopCoroutine(SliderActiveCoroutine);

        if (CaptionsCoroutine != null)
        {
            StopCoroutine(CaptionsCoroutine);
        
        }
        Vector2 localpoint;


        yield return null;
        // Waits a frame first so the slider has processed the click. A null camera is the
        // overlay-canvas case.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(slider.GetComponent<RectTransform>(), Input.mousePosition, null, out localpoint);
        // Converts the local x into a fraction of the slider width. This assumes a left-edge
        // pivot, so a centred pivot would yield values from -0.5 to 0.5.
        float slidervalue = localpoint.x / slider.GetComponent<RectTransform>().sizeDelta.x;

        // Truncates the fraction to three decimals, e.g. 0.43789 becomes 0.437.
        slidervalue = (int)(slidervalue*1000)/1000f;
        slider.value = slidervalue;

        float RepositionVideoFloat = (slider.value * videoPlayer.frameCount); //opposed to mositioning it in units it is here in frames
        videoPlayer.frame = (long)RepositionVideoFloat;
        audioSource.time = audioClip.length * slidervalue;



        SliderActiveCoroutine = SliderActive_coroutine();
        StartCoroutine(SliderActiveCoroutine);

        if (SceneDetails.moduleLinks.ReturnCaptions_TXT() != null)
        {
            CaptionsCoroutine = PlayCaptions_coroutine();
            StartCoroutine(CaptionsCoroutine);

        }





    }
    #endregion

    #region Responive dect. to height and width.
    IEnumerator HideSliderForAWhile()
    {
        yield return new WaitForSeconds(0.2f);
        CalculateSlider = true;
    }
    public void ResizeVideoScreen()
    {
        Debug.Log("Screen CHANGE");


        // Keeps 60 units of horizontal margin and a 0.556 height ratio, about 16:9. A 1020-wide
        // panel gives a 960 x 533.76 screen.
        if (gameObject.GetComponent<RectTransform>().rect.width != 60 + videoScreen.rect.width)
        {
            float ResizeWidth = gameObject.GetComponent<RectTransform>().rect.width - 60;
            Debug.Log("the width should be " + ResizeWidth);

            float resizeheight = ((ResizeWidth * 0.556f));
            videoScreen.sizeDelta = new Vector2(ResizeWidth, resizeheight);
            blackScreen.sizeDelta = videoScreen.sizeDelta;

        }
        Debug.Log(gameObject.GetComponent<RectTransform>().rect.height.ToString() + "   videowidth= " + videoScreen.rect.height.ToString());
        // If the height leaves less than 80 units of margin, the size is fitted by height instead
        // at 1.777 width per unit of height.
        if (gameObject.GetComponent<RectTransform>().rect.height < 80 + videoScreen.rect.height)
        {

            float HeightResize = gameObject.GetComponent<RectTransform>().rect.height - 80;
            Debug.Log("new height " + HeightResize);


            float widthResize = (((HeightResize * 1.777f)));
            videoScreen.sizeDelta = new Vector2(widthResize, HeightResize);
            blackScreen.sizeDelta = videoScreen.sizeDelta;

        }
    }
    #endregion


    #region Playback Speed
    public void ChangeInSpeed(float value)
    {
        videoPlayer.playbackSpeed = value;
        audioSource.pitch = value;
        // A value of 1 is normal speed in the label. Other values route audio through
        // the mixer with pitchBend = 1/value, so that the pitch change caused by audioSource.pitch
        // is countered.
        if (value == 1)
        {
            displaySpeed.text = "Speed: Normal";
            audioSource.outputAudioMixerGroup = null;
        }
        else
        {
            audioSource.outputAudioMixerGroup = masterGroup;
            audioMixer.SetFloat("pitchBend", 1 / value);
            displaySpeed.text = "Speed: " + value;
        }
        LeanTween.cancel(displaySpeed.gameObject);
        displaySpeed.LeanAlphaText(1, 0.4f);
        // Cancelling tweens on each change lets rapid presses restart the fade-in. The delayed
        // fade-out is then applied 1.4 s after each change.
        Invoke("FadeOutSpeedText", 1.4f);


    }

    public void FadeOutSpeedText()
    {
        LeanTween.cancel(displaySpeed.gameObject);
        displaySpeed.LeanAlphaText(0, 1.8f).setEaseInOutCirc();
    }
    #endregion

    internal void ExtractCaptions(string[] AllLines)
    {
        CaptionsLines = new string[AllLines.Length];
        CaptionTimes = new float[AllLines.Length];

        for (int linecount = 0; linecount < AllLines.Length; linecount++)
        {
          
           // Each line is expected to look like "m:s:t#text". The third time field counts tenths,
           // so "1:05:3" gives 60 + 5 + 0.3 = 65.3 s. A line without '#' or with fewer than three
           // fields throws.
           string[] dividedCaption = AllLines[linecount].Split('#');
            CaptionsLines[linecount] = dividedCaption[1];
            

            string[] stringTimes = dividedCaption[0].Split(':');

              CaptionTimes[linecount] = int.Parse(stringTimes[0]) * 60 + int.Parse(stringTimes[1]) + int.Parse(stringTimes[2]) * .1f;

        }
      
    }
}
