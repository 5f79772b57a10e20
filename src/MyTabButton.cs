/*
 * A tab in a group. Pressing an unselected tab turns it orange and shows its first child, and
 * turns each tab in TheOtherTabs grey with its first child hidden. Pressing the tab already
 * selected does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyTabButton : MonoBehaviour, IPointerDownHandler
{
    public Sprite OrangeTab, greyTab;
    public Image myTabImage;
    public bool isSelected;
    /// <summary>
    /// Each tab lists all the other tabs in its group, for example two entries in a group of three.
    /// </summary>
    public MyTabButton[] TheOtherTabs = new MyTabButton[2];

    public void TabPressed()
    {
        if (!isSelected)
        {
            isSelected = true;
            myTabImage.sprite = OrangeTab;
            transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < TheOtherTabs.Length; i++)
            {
                TheOtherTabs[i].isSelected = false;
                TheOtherTabs[i].myTabImage.sprite = greyTab;
                TheOtherTabs[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        TabPressed();
    }
}
