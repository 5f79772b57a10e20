/*
 * On press, uses this Image's sprite as the cursor and saves the button's sibling index as the
 * CursorIndex setting through the first SettingsManager found.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Settings_SwapCursorImage : MonoBehaviour, IPointerDownHandler {
    public void OnPointerDown(PointerEventData eventData) {
        CursorControllerStatic.SetSelectedCursor(GetComponent<Image>().sprite);
        FindFirstObjectByType<SettingsManager>().ChangeInIWBSettings(IWBSettings.CursorIndex, transform.GetSiblingIndex());
    }
}
