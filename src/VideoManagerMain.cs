/*
 * Coordinates a video list with a shared pop-up panel. Awake locates the pop-up controller and
 * publishes the link holder to SceneDetails. Start stops music, waits 0.8 s, then enables the AV
 * socket. VideoSelectionMade copies the chosen video, audio and captions into the link holder and
 * toggles panel 4. Its index is the pressed button's sibling index, so list children must match
 * the arrays' order.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class VideoManagerMain : MonoBehaviour
{
    private PopUpCanvasesController popUpCanvasesController;
    private ShowMoreGrammarReferenceVideoLinks links;

    public ShowVideoManager showVideoManager;

    public AssetReference[] Videos;
    public AssetReference[] Audio;
    public TextAsset[] captions;
    public TextAsset[] videoQuestions;

    /// <summary>
    /// -1 means no video has been opened yet.
    /// </summary>
    private int lastOpenedIndex = -1;

    public const int videoPanelIndex = 4;


    public void Awake()
    {
        popUpCanvasesController = FindFirstObjectByType<PopUpCanvasesController>();
        links = GetComponent<ShowMoreGrammarReferenceVideoLinks>();
        SceneDetails.moduleLinks = links;
    }


    // Start is called before the first frame update
    public IEnumerator Start()
    {
            SoundManager_static.StopMusic();
        yield return new WaitForSeconds(0.8f);

        popUpCanvasesController.GetComponent<ButtonsSetUpController>().InteractionSockets[(int)ControlSocket.AVInteraction].gameObject.SetActive(true);

        showVideoManager = FindFirstObjectByType<ShowVideoManager>();
    }

    public void VideoSelectionMade(int _videoIndex)
    {
        print(_videoIndex);
        // Choosing a different video than last time un-bolds the old label and clears the loaded
        // flag of panel 4; choosing the same one again keeps both.
        if(lastOpenedIndex != -1 && lastOpenedIndex != _videoIndex)
        {
            transform.GetChild(lastOpenedIndex).GetChild(0).GetComponent<TMP_Text>().fontStyle = FontStyles.Normal;
            popUpCanvasesController.isCanvasLoaded[videoPanelIndex] = false;
        }

        lastOpenedIndex = _videoIndex;

        // Videos, Audio and captions must each have an entry for every list child.
        links.video = Videos[_videoIndex];
        links.videoAudio = Audio[_videoIndex];
        links.captionsTXT = captions[_videoIndex];

        SceneDetails.moduleLinks = links;

        popUpCanvasesController.GetComponent<ButtonsSetUpController>().InteractionSockets[(int)ControlSocket.AVInteraction].gameObject.SetActive(true);
        popUpCanvasesController.GetComponent<ButtonsSetUpController>().InteractionSockets[1].gameObject.SetActive(true);

        ShowAndHidePopUpPanel();
    }

    public void ShowAndHidePopUpPanel()
    {
        popUpCanvasesController.ShowAndHidePopUpPanels(videoPanelIndex);
    }

    public void QuestionButtonPressed()
    {
    }
}
