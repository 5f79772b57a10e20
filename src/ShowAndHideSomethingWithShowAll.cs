/*
 * Each frame polls the ShowAll toggle in ButtonActions and acts only when it changes: turning on
 * activates ItemsToShow and deactivates ItemsToHide, turning off does the reverse.
 */
using UnityEngine;

public class ShowAndHideSomethingWithShowAll : MonoBehaviour {
    public GameObject[] ItemsToShow, ItemsToHide;
    /// <summary>
    /// Last toggle state seen; it starts false, so a toggle already on at the first update applies
    /// the on state right away, while an off toggle changes nothing.
    /// </summary>
    private bool isShowAllOn;

    public void Update() {
        if (isShowAllOn) {
            if (!ButtonActions.isToggleOn(UIButton.ShowAll)) {
                isShowAllOn = false;
                for (int i = 0; i < ItemsToShow.Length; i++) {
                    ItemsToShow[i].SetActive(false);
                }
                for (int i = 0; i < ItemsToHide.Length; i++) {
                    ItemsToHide[i].SetActive(true);
                }
            }
        } else {
            if (ButtonActions.isToggleOn(UIButton.ShowAll)) {
                isShowAllOn = true;
                for (int i = 0; i < ItemsToShow.Length; i++) {
                    ItemsToShow[i].SetActive(true);
                }
                for (int i = 0; i < ItemsToHide.Length; i++) {
                    ItemsToHide[i].SetActive(false);
                }
            }
        }
    }
}
