/*
 * Scrolls a content container to a stored fraction of its overflow each time the control becomes
 * selected.
 */
using UnityEngine;

public class MoveContentContainerToPosition : MonoBehaviour
{
    public float heightInPercentage;
    private float ContentContainerHeight, WindowHeight, maxValueContainerCanBeMoved;
    public RectTransform WindowImage, contentContainer;

    public bool isSelected = false;

    public void MoveToParagraphPositioning()
    {
        // Every second call only clears the flag and leaves the container where it is.
        isSelected = !isSelected;
        if (isSelected)
        {
            WindowHeight = WindowImage.rect.height;
            ContentContainerHeight = contentContainer.rect.height;
            maxValueContainerCanBeMoved = ContentContainerHeight - WindowHeight;
            // For example, content 1000 high in a 400 window gives 600 of travel, and
            // heightInPercentage 0.5 moves the container up 300.
            float movement = heightInPercentage * maxValueContainerCanBeMoved;
            contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.up * movement;
        }
    }
}
