/*
 * Loads the module's grammar reference sprite into the image, fits it to width, sizes the scroll
 * container around it and then sets the scrollbar to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrammarReferenceManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public Image imageLocation;
    public Scrollbar myScrollbar;
    public RectTransform ShowMore_Container;

    public void InstantiateCanvas() 
    {
        Sprite sprite = SceneDetails.moduleLinks.ReturnGrammarReference_Image();

        float width = sprite.rect.width;
        float height = sprite.rect.height;
        float ratio;

        // Images wider than 1800 are scaled to 1920 wide, keeping their aspect ratio: 2400×1200
        // gives a ratio of 0.8 and a size of 1920×960. Narrower images keep their native size.
        if (width > 1800)
        {
            ratio = 1920 / width;
            height = height * ratio;
            width = 1920;
            imageLocation.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            imageLocation.sprite = sprite;
        }
        else
        {
            imageLocation.sprite = sprite;
            imageLocation.SetNativeSize();
        }

        float containerHeight = ((RectTransform)(ShowMore_Container).transform.parent).GetComponent<RectTransform>().rect.height;

        // A shorter image is moved down by half the spare height; with a container 1000 high and
        // an image 600 high, it sits 200 down and the content becomes 800 high.
        if (height < containerHeight)
        {
            imageLocation.GetComponent<RectTransform>().anchoredPosition = Vector2.down * ((containerHeight - height) / 2);
            ShowMore_Container.sizeDelta = new Vector2(0, height + (containerHeight - height) / 2); ;

        }
        else
        {
            ShowMore_Container.sizeDelta = new Vector2(0, height); ;
            imageLocation.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        }

        myScrollbar.value = 1;
    }
}
