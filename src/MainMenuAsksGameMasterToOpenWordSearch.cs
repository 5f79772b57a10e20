/*
 * Asks the first PopUpCanvasesController found to show pop-up panel 1, either from a press or from
 * a direct OpenWordSearch call.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuAsksGameMasterToOpenWordSearch : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        OpenWordSearch();
    }
    public void OpenWordSearch()
    {
        FindFirstObjectByType<PopUpCanvasesController>().ShowAndHidePopUpPanels(1);
    }
}
