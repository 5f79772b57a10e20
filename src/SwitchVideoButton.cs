/*
 * Toggles the grammar reference video between its original and an alternative clip by rewriting
 * the shared ShowMoreGrammarReferenceVideoLinks fields and restarting the player. Start saves the
 * original video, audio and captions, so this component must start while the links still hold
 * them. Each press stops any switch already running, halts playback, flips the links and the
 * button label, rebuilds the video canvas and starts the new video.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwitchVideoButton : MonoBehaviour, IPointerDownHandler
{
    ShowMoreGrammarReferenceVideoLinks videoLinks;

    public AssetReference AlternativeVideo;
    public AssetReference AlternativeAudio;
    private AssetReference originalVideo;
    private AssetReference originalAudio;
    private TextAsset originalCaptions;

    /// <summary>
    /// True while the alternative is loaded, meaning the next press returns to the original.
    /// </summary>
    private bool PlayOriginalVideo = false;
    private TMP_Text AlternativeVideoTMP;

    private IEnumerator switchVideoCoroutine;
    private ShowVideoManager showVideoManager;
    private AVController myAVController;
    public void Start()
    {
        videoLinks = FindFirstObjectByType<ShowMoreGrammarReferenceVideoLinks>();
        originalVideo = videoLinks.video;
        originalAudio = videoLinks.videoAudio;
        originalCaptions = videoLinks.captionsTXT;
        AlternativeVideoTMP = transform.GetChild(0).GetComponent<TMP_Text>();
        showVideoManager = FindFirstObjectByType<ShowVideoManager>();
        myAVController = FindFirstObjectByType<AVController>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stopping the previous switch first means only the latest press finishes a switch.
        if (switchVideoCoroutine != null)
        {
            StopCoroutine(switchVideoCoroutine);
        }

        switchVideoCoroutine = SwitchVideo_coroutine();
        StartCoroutine(switchVideoCoroutine);
    }

    private IEnumerator SwitchVideo_coroutine()
    {
        // Whether the video was playing or paused, playback is stopped through AVController and
        // the play/pause button is silently toggled.
        if (showVideoManager.videoPlayer.isPlaying || showVideoManager.videoPlayer.isPaused)
        {
            myAVController.StopButtonPressed();
            ButtonActions.SilentlyToggle(UIButton.PlayPause);
        }
        if (PlayOriginalVideo)
        {
            PlayOriginalVideo = false;
            // The label names what the next press will load.
            AlternativeVideoTMP.text = "Alternative Video";
            videoLinks.video = originalVideo;
            videoLinks.videoAudio = originalAudio;
            videoLinks.captionsTXT = originalCaptions;
            ButtonActions.TurnOn(UIButton.Captions);
        }
        else
        {
            PlayOriginalVideo = true;
            AlternativeVideoTMP.text = "Original Video";
            videoLinks.video = AlternativeVideo;
            videoLinks.videoAudio = AlternativeAudio;
            // The alternative has no captions, so the captions button is turned off; returning to
            // the original turns it back on.
            videoLinks.captionsTXT = null;
            ButtonActions.TurnOff(UIButton.Captions);
        }

        showVideoManager.InstantiateCanvas();
        yield return null;
        showVideoManager.StartTheVideoCoroutine();
        ButtonActions.SetPlayPauseButtonToToggledState();
    }
}
