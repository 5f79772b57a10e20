/*
 * Holds one module's media assets and hands them out through getters; ShowMoreManager reads the
 * images through SceneDetails.moduleLinks.ReturnShowMore_Images.
 */
using UnityEngine;
using UnityEngine.Video;
using TMPro;
using UnityEngine.AddressableAssets;

public class ShowMoreGrammarReferenceVideoLinks : MonoBehaviour {
    public GameMaster gameMaster;

    public Texture[] showMore;

    public Sprite grammarReference;

    public AssetReference video, videoAudio;

    public TextAsset captionsTXT;

    public Texture captionsImage;

    public TextAsset videoQuestions;

    public Texture ReturnCaptions_Image() {
        return captionsImage;
    }

    public TextAsset ReturnCaptions_TXT() {
        return captionsTXT;
    }

    public Sprite ReturnGrammarReference_Image() {
        return grammarReference;
    }

    public Texture[] ReturnShowMore_Images() {
        return showMore;
    }

    /// <summary>
    /// Returns null unless a reference is assigned and its runtime key is valid; the other getters
    /// return their fields as set, null included.
    /// </summary>
    public AssetReference ReturnVideo() {
        if (video != null) {
            if (video.RuntimeKeyIsValid()) {
                return video;
            }
        }

        return null;
    }

    public AssetReference ReturnVideoAudio() {
        return videoAudio;
    }

    public TextAsset ReturnVideoQuestions_TXT() {
        return videoQuestions;
    }
}
