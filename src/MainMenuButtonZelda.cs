/*
 * Main menu button that loads the scene at LoadPath through the GameMaster when pressed. On hover
 * it plays an image sequence and scales its image and oval up, then returns both to unit scale on
 * exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuButtonZelda : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// This only contains the second part of 
    /// The Scene/Book1 or Scene/Book2 
    /// Removing the Scene/ prefix
    /// </summary>
    public string LoadPath;
    public GameObject image;
    public GameObject oval;
    public SequenceImages sequenceImages;

    public float ImageScaleMax = 1.2f;
    public float ImageScaleMin = 0.34f;

    public void OnPointerDown(PointerEventData eventData)
    {
        GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().LoadSceneByPath(LoadPath);
        // The environment is set to Vocabulary right after the scene load is requested.
        SceneDetails.Enviroment = Enviroment.Vocabulary;
    }
    

    public void OnPointerEnter(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);

        sequenceImages.PlaySequence();

        LeanTween.scale(image, Vector3.one * ImageScaleMax, 0.8f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one * 1.3f, 0.5f).setEaseOutElastic();

        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        // ImageScaleMin is used here as the tween duration, 0.34 seconds by default, while
        // ImageScaleMax is the hover scale.
        LeanTween.scale(image, Vector3.one, ImageScaleMin).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one, 0.34f).setEaseOutSine();
    }

}
