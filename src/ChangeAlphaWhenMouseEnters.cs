using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Sets the alpha of this object's UI graphic on pointer enter and exit; the object needs a
/// MaskableGraphic component.
/// </summary>
public class ChangeAlphaWhenMouseEnters : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    //make sure its a UI 
    public float AlphaValueWhenEntering;
    public float AlphaValueWhenExiting;
    MaskableGraphic myGraphic;

    private Color myColor;

    // Start is called before the first frame update
    public void Start()
    {
        myGraphic = GetComponent<MaskableGraphic>();
        // The colour is cached once here, so only alpha changes afterwards; RGB changes made to
        // the graphic elsewhere are overwritten by the next hover.
        myColor = myGraphic.color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        //Change alpha value
        myColor.a = AlphaValueWhenEntering;
        myGraphic.color = myColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        //Change alpha value
        myColor.a = AlphaValueWhenExiting;
        myGraphic.color = myColor;
    }

}
