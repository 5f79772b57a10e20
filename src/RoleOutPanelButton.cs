/*
 * A press toggles a panel between two horizontal positions with an eased tween and, if a label is
 * set, shows what the next press will do.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class RoleOutPanelButton : MonoBehaviour, IPointerDownHandler

{
    public bool IsOpen;
    public float ClosedPos;
    public float OpenPos;
    public string MessageWhenOpen = "Press to close";
    public string MessageWhenClosed = "Press to open";
    public GameObject TargetPanel;
    public TMP_Text ButtonLabel;

    //Need to assign the target panel here
    public void Awake()
    {
        // Without an assigned panel, the button's parent is the one that moves.
        if(TargetPanel == null)
        {
            TargetPanel = transform.parent.gameObject;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (IsOpen)
        {
            // Cancelling first stops an unfinished slide from fighting the new one when pressed
            // mid-move.
            LeanTween.cancel(TargetPanel);
            LeanTween.moveX(TargetPanel.transform as RectTransform, ClosedPos, 0.4f).setEaseInOutBack();
            // The flag flips at once rather than when the tween ends, so a quick second press
            // reverses the slide.
            IsOpen = false;    
            if (ButtonLabel != null)
            {
                ButtonLabel.text = MessageWhenClosed;
            }
        }
        else
        {
            LeanTween.cancel(TargetPanel);
            LeanTween.moveX(TargetPanel.transform as RectTransform, OpenPos, 0.4f).setEaseInOutBack();
            IsOpen = true;
            if (ButtonLabel != null)
            {
                ButtonLabel.text = MessageWhenOpen;
            }
        }
    }
}
