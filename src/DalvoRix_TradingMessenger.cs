/*
 * Shows trade results on a message canvas and hides that canvas on any pointer press on this
 * object; underscores in the message become spaces.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DalvoRix_TradingMessenger : MonoBehaviour, IPointerDownHandler
{
    public TMP_Text TradeMessageTMP;
    public Image PanelImage;
    public GameObject TradeMessage_canvas;

    public void OnPointerDown(PointerEventData eventData)
    {
        TradeMessage_canvas.SetActive(false);
    }

    internal void DisplayMessage(string _transactionMessage)
    {
        TradeMessage_canvas.SetActive(true);
        TradeMessageTMP.text = _transactionMessage.Replace('_',' ');
    }

    internal void DisableRaycast()
    {
        // Stops this panel's image from catching pointer presses.
        PanelImage.raycastTarget = false;
    }
}
