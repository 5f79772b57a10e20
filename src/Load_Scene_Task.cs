/*
 * Loads the task scene that matches this object's position among its siblings, at most once per
 * instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Load_Scene_Task : MonoBehaviour, IPointerDownHandler
{
    bool clickedBefore;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (clickedBefore)
            return;
        // The first child gives task 1; with lessonBuildIndex 10, the third child loads build
        // index 13.
        int calcTaskNumber = this.transform.GetSiblingIndex() + 1;
        SceneDetails.TaskIndex = calcTaskNumber;
        FindFirstObjectByType<GameMaster>().LoadSceneById(SceneDetails.lessonBuildIndex + calcTaskNumber);
        // Set after the load call, so any later press returns early.
        clickedBefore = true;
        CursorControllerStatic.CursorToDefault();
    }
}
