/*
 * Works as a selectable trade cell that reports presses to the scene's DalvoRix_Trader. A press
 * locks in the selected colour and frame, stores the cell's position in myData and calls
 * TradeButtonPressed. Hover tints apply only while the cell is unselected. Reset brings back the
 * idle look, and Shake flashes the cell red while punching it sideways.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DalvoRix_TradeButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    RawImage myImage;
    public Texture MenuFrame;
    public Texture MenuFrame2;

    DalvoRix_Trader trader;
    /// <summary>
    /// x is this button's sibling index and y is the sibling index of its great-grandparent.
    /// </summary>
    internal Vector2 myData;

    Color originalColor = Color.grey;
    Color selectedColor = new Color(247f / 255f, 162f / 255f, 66f / 255f, 1);
    Color highLightColor = new Color(0.5f, 0.88f, 0.087f, 1);

    bool isSelected;


    private void Awake()
    {
        myImage = GetComponent<RawImage>();

        trader = FindFirstObjectByType<DalvoRix_Trader>(); ;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = true;
        // myData is set before the trader is called, so the values are current when the trader
        // receives this button.
        myData = new Vector2(transform.GetSiblingIndex(), transform.parent.parent.parent.GetSiblingIndex());
        myImage.color = selectedColor;
        myImage.texture = MenuFrame2;
        trader.TradeButtonPressed(this );
    }

    public void Reset()
    {
        myImage.color = originalColor;
        myImage.texture = MenuFrame;

        isSelected = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isSelected == false)
        {
            myImage.color = highLightColor;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isSelected == false)
        {
            myImage.color = originalColor;

        }
    }

    internal void Shake()
    {
        myImage.color = Color.red;
        // The punch loops ping-pong four times, and the red tint is cleared after 0.4 s while the
        // movement may still be running.
        LeanTween.moveX(gameObject.transform as RectTransform, 10f, 0.4f).setEasePunch().setLoopPingPong(4);
        Invoke("ChangeColorToDefault",0.4f);
    }
    void ChangeColorToDefault()
    {
        myImage.color = originalColor;
    }
}
