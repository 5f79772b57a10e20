/*
 * Toggles an answers section. Showing activates the hidden items, moves each moving item to its
 * new position, sets the content height to containerHeight2 and turns the button green with HIDE.
 * Hiding reverses each step with the old positions, containerHeight1, blue and SHOW, then resets
 * the scrollbar a frame later. The position lists pair with movingItems by index, so each must be
 * at least as long as movingItems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HideShowAndMoveComponents : MonoBehaviour
{
    public bool isVisible;
    public TMP_Text buttonText;
    public List<Vector2> oldPositions = new List<Vector2>();
    public List<Vector2> newPositions = new List<Vector2>();
    public float containerHeight1;
    public float containerHeight2;
    public List<GameObject> HidenItems = new List<GameObject>();
    public List<RectTransform> movingItems = new List<RectTransform>();
    public RectTransform Content_Container;
    public Color valrirexBlue;
    public Color valrirexGreen;
    private Scrollbar scrollbar1;
    private RectTransform zoomImage;

    public void CompressExpand()
    {
        if (isVisible)
        {
            for (int i = 0; i < HidenItems.Count; i++)
            {
                HidenItems[i].SetActive(false);
            }

            for (int i = 0; i < movingItems.Count; i++)
            {
                movingItems[i].anchoredPosition = oldPositions[i];
            }
            

            Content_Container.sizeDelta = Vector2.up * containerHeight1;
            isVisible = false;
            GetComponent<Image>().color = valrirexBlue;
            buttonText.text = "SHOW" + System.Environment.NewLine + System.Environment.NewLine + "ANSWERS";

            if (scrollbar1 == null)
            {
                scrollbar1 = Content_Container.transform.parent.GetComponent<ScrollRect>().verticalScrollbar;
            }

            // Only hiding resets the scrollbar; showing leaves the scroll position alone.
            StartCoroutine(SetScrollBar_coroutine());
            return;
        }
        else
        {
            for (int i = 0; i < HidenItems.Count; i++)
            {
                HidenItems[i].SetActive(true);
            }

            for (int i = 0; i < movingItems.Count; i++)
            {
                movingItems[i].anchoredPosition = newPositions[i];
            }

            Content_Container.sizeDelta = Vector2.up * containerHeight2;
            GetComponent<Image>().color = valrirexGreen;
            isVisible = true;
            buttonText.text = "HIDE" + System.Environment.NewLine + System.Environment.NewLine + "ANSWERS";
        }

    }

    public IEnumerator SetScrollBar_coroutine()
    {
        // Yielding a plain number waits one frame, the same as yielding null.
        yield return 2; // https://answers.unity.com/questions/1599213/scroll-rect-nothing-changed-anchored-position-rece.html
        scrollbar1.value = 0;

        // this updates the scrollbar size
        if (zoomImage == null)
        {
            // The object named ZoomBox is found once and cached; its parent's height is the
            // visible height used below.
            zoomImage = GameObject.Find("ZoomBox").transform.parent.GetComponent<RectTransform>();
        }
        // The size is the visible fraction of the content: a visible height of 500 and content
        // 2000 high give 0.25.
        scrollbar1.size = zoomImage.rect.height / Content_Container.sizeDelta.y;
    }
}
