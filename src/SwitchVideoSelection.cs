/*
 * Loads the video, audio and captions set on this button into the shared
 * ShowMoreGrammarReferenceVideoLinks and reopens the video pop-up with them. A press moves the
 * glow under this button and starts a load coroutine. Further presses are ignored while it runs,
 * because the field is cleared only at its end. The coroutine stops the current video, writes the
 * links, toggles the ShowVideo button and shows the panel again, with a frame wait between steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;

public class SwitchVideoSelection : MonoBehaviour, IPointerDownHandler
{
    public ShowMoreGrammarReferenceVideoLinks videoLinks;
    public AssetReference video;
    public AssetReference videoAudio;
    public TextAsset captionsTXT;
    private ShowVideoManager showVideoManager;

    private PopUpCanvasesController popUpCanvasesController;
    IEnumerator loadDataCoroutine;

    public RectTransform GlowRect;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(loadDataCoroutine == null)
        {
            // With worldPositionStays false the glow keeps its local layout, so it sits the same
            // way on whichever button it moves to.
            GlowRect.SetParent(transform, false);
            loadDataCoroutine = LoadData_coroutine();
            StartCoroutine(loadDataCoroutine);
        }
    }

    private IEnumerator LoadData_coroutine()
    {
        yield return null;
        // Both managers are found on first use and then cached.
        if (showVideoManager == null)
            showVideoManager = FindFirstObjectByType<ShowVideoManager>();
        showVideoManager.StopVideo();
        videoLinks.video = video;
        videoLinks.videoAudio = videoAudio;
        // captionsTXT is copied as set, null included.
        videoLinks.captionsTXT = captionsTXT;

        yield return null;
        ButtonActions.SilentlyToggle(UIButton.ShowVideo);

        if (popUpCanvasesController == null)
            popUpCanvasesController = FindFirstObjectByType<PopUpCanvasesController>();
        // Marking the video pop-up as unloaded makes the panel rebuild with the new links.
        popUpCanvasesController.isCanvasLoaded[VideoManagerMain.videoPanelIndex] = false;
        popUpCanvasesController.ShowAndHidePopUpPanels(VideoManagerMain.videoPanelIndex);
        loadDataCoroutine = null;
    }
}
