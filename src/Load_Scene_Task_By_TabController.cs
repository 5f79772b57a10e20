/*
 * Loads a task scene whose build index adds the pin count of earlier tabs to this object's
 * sibling-based task number.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Load_Scene_Task_By_TabController : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        // Turning off raycastTarget stops this graphic from receiving further presses.
        GetComponent<MaskableGraphic>().raycastTarget = false;

        int calcTaskNumber = this.transform.GetSiblingIndex() + 1;
        SceneDetails.TaskIndex = calcTaskNumber;

        int numberOfTasksFromTab = GetTasksFromTabsBefore();

        print(SceneDetails.lessonBuildIndex);
        print(calcTaskNumber);
        print(numberOfTasksFromTab);
        // With lessonBuildIndex 10, the third child (task 3) and 5 pins in earlier tabs, the build
        // index is 18, while TaskIndex keeps only 3.
        FindFirstObjectByType<GameMaster>().LoadSceneById(SceneDetails.lessonBuildIndex + calcTaskNumber + numberOfTasksFromTab);
        CursorControllerStatic.CursorToDefault();
    }

    int GetTasksFromTabsBefore()
    {
        print("calculating tabs");
        return FindFirstObjectByType<LessonIndexTabController>().ReturnTheNumberOfPinsFromTheTabsBefore();
    }
}
