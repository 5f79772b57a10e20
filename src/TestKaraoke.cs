/*
 * Keeps a highlighted line inside the middle band of a scrolling window by tweening the content
 * container's y position. CalculateTheScrollArea sets the band as 10% and 90% of the window
 * height, and CheckPosition refreshes it on each call before comparing the line's depth with it.
 * SetBorders places marker rects at those limits and a line at half height.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestKaraoke : MonoBehaviour
{

    public GameObject line;
    public ListenAndReadLogic listenAndReadLogic;
    public float WindowHeight;
    public float ContentContainerHeight;
    public float TopLimit;
    public float BottomLimit;
    public float TotalY;
    public float amountToMoveContainer;
    public float maxValueContainerCanBeMoved;

    public RectTransform topLimitGG;
    public RectTransform bottomLimitGG;

    public RectTransform MiddleLine;

    public void CalculateTheScrollArea() // Method that calculates the scroll limits
    {
        // The window is the first child of listenAndReadLogic; with a height of 1000, TopLimit is
        // 100 and BottomLimit is 900.
        WindowHeight = listenAndReadLogic.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        ContentContainerHeight = listenAndReadLogic.contentContainer.GetComponent<RectTransform>().rect.height;
        TopLimit = WindowHeight * 0.1f;
        BottomLimit = WindowHeight * 0.9f;
    }

    public void CheckPosition()
    {
        RectTransform myRT = listenAndReadLogic.contentContainer.GetComponent<RectTransform>();
        CalculateTheScrollArea(); // recalculate the scroll area everytime we move the line

        float line_anchoredYpos = line.GetComponent<RectTransform>().anchoredPosition.y;

        float line_parent_anchoredYpos = line.transform.parent.GetComponent<RectTransform>().anchoredPosition.y;
        // The furthest the container may scroll: with content 3000 and window 1000, at most 2000.
        maxValueContainerCanBeMoved = ContentContainerHeight - WindowHeight;

        // Anchored y grows negative downward, so negating the line's y and subtracting its
        // parent's y gives its depth below the container top as a positive number.
        TotalY = -(line_anchoredYpos) - line_parent_anchoredYpos;

        // Subtracting the container's scroll offset turns that depth into a position inside the
        // window. Both branches compute the same target. Example: TotalY 1500 and offset 500 put
        // the line at 1000, past 900, so the target is 1500 - 100 - 41 = 1359, within the 0 to
        // 2000 clamp.
        if (TotalY - myRT.anchoredPosition.y > BottomLimit) // if the anchored y is bigger than the bottom part
        {
            amountToMoveContainer = (TotalY) - TopLimit - 41;
            amountToMoveContainer = Mathf.Clamp(amountToMoveContainer, 0, maxValueContainerCanBeMoved);

            LeanTween.moveY(myRT, amountToMoveContainer, 2); // Move Box Up
        }
        else if (TotalY - myRT.anchoredPosition.y < TopLimit)
        {

            amountToMoveContainer = (TotalY) - TopLimit - 41;
            amountToMoveContainer = Mathf.Clamp(amountToMoveContainer, 0, maxValueContainerCanBeMoved);

            LeanTween.moveY(myRT, amountToMoveContainer, 2);
            // Move Box Down
        }


    }

    public void SetBorders()
    {
        WindowHeight = listenAndReadLogic.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        TopLimit = WindowHeight * 0.1f;
        BottomLimit = WindowHeight * 0.9f;

        // SetParent keeps world positions by default, so the markers are sized and placed in the
        // container's space, then moved back under listenAndReadLogic without shifting on screen.
        topLimitGG.transform.SetParent(listenAndReadLogic.contentContainer);
        bottomLimitGG.transform.SetParent(listenAndReadLogic.contentContainer);

        topLimitGG.sizeDelta = new Vector2(1800, TopLimit);
        // Both markers get TopLimit as their height; only the bottom one is moved, to a depth of
        // BottomLimit.
        bottomLimitGG.sizeDelta = new Vector2(1800, TopLimit);

        bottomLimitGG.anchoredPosition = new Vector2(0, -BottomLimit);

        topLimitGG.transform.SetParent(listenAndReadLogic.transform);
        bottomLimitGG.transform.SetParent(listenAndReadLogic.transform);

        MiddleLine.anchoredPosition = new Vector2(0, -WindowHeight / 2);

    }

    public void MarkTime()
    {
    }


}
