/*
 * Copies the inspector task count into SceneDetails.TaskCount during Awake.
 */
using UnityEngine;

public class SetTheTotalNumberOfTasks : MonoBehaviour {
    public int task_count;

    public void Awake() {
        SceneDetails.TaskCount = task_count;
    }
}
