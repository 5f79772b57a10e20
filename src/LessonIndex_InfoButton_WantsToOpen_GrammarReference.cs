/*
 * On press, stops the music and passes this object's ShowMoreGrammarReferenceVideoLinks to
 * SceneDetails.moduleLinks. It then marks pop-up canvas 3 as not loaded and toggles it through
 * PopUpCanvasesController. If extraAudio is set, it also finds a SoloSpeaker, including an
 * inactive one, activates it and gives it the clip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// RequireComponent guarantees that the GetComponent call in Awake finds the links component.
/// </summary>
[RequireComponent(typeof(ShowMoreGrammarReferenceVideoLinks))]
public class LessonIndex_InfoButton_WantsToOpen_GrammarReference : MonoBehaviour, IPointerDownHandler
{
    ShowMoreGrammarReferenceVideoLinks showMoreGrammarReferenceVideoLinks;
    public AudioClip extraAudio;
    SoloSpeaker mySoloSpeaker;
    public void Awake()
    {
        showMoreGrammarReferenceVideoLinks = GetComponent<ShowMoreGrammarReferenceVideoLinks>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        SoundManager_static.StopMusic();

        // moduleLinks is assigned before the panel is shown, so it is already set when panel 3
        // opens.
        SceneDetails.moduleLinks = showMoreGrammarReferenceVideoLinks;
       
        PopUpCanvasesController canvasController = FindFirstObjectByType<PopUpCanvasesController>();
        canvasController.isCanvasLoaded[3] = false;
        canvasController.ShowAndHidePopUpPanels(3);

        if (extraAudio != null)
        {
            mySoloSpeaker = FindFirstObjectByType<SoloSpeaker>(FindObjectsInactive.Include);
            mySoloSpeaker.gameObject.SetActive(true);
            mySoloSpeaker.myAudioClip = extraAudio;


        }

    }
}
