using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// This only contains the second part of 
    /// The Scene/Book1 or Scene/Book2 
    /// Removing the Scene/ prefix
    /// </summary>
    public string LoadPath;
    /// <summary>
    /// Hovering grows the image to 1.2 and the oval to 1.3, and leaving shrinks both back to 1.
    /// </summary>
    public GameObject image;
    public GameObject oval;
    /// <summary>
    /// Added for legacy Zelda Theme 
    /// Shows Text with every hover
    /// </summary>
    public TextAnimationWithCursor textAnimation;

    public void Awake()
    {
        // Only pixels with alpha of at least 0.3 receive pointer events, so the transparent
        // corners of the image cannot be clicked. This needs the sprite texture to be readable.
        image.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.3f;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().LoadSceneByPath(LoadPath);
    }
    

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Cancels running tweens first so enter and exit scales do not fight when the pointer
        // moves quickly.
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        LeanTween.scale(image, Vector3.one * 1.2f, 0.8f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one * 1.3f, 0.5f).setEaseOutElastic();
        if (textAnimation)
        {
            textAnimation.StartAnimation();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(this.image);
        LeanTween.cancel(this.oval);
        LeanTween.scale(image, Vector3.one, 0.34f).setEaseOutSine();
        LeanTween.scale(oval, Vector3.one, 0.34f).setEaseOutSine();
    }

}
