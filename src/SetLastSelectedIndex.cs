/*
 * Start clears the lesson selection to -1 and both task counters to 0 in SceneDetails.
 */
using UnityEngine;

public class SetLastSelectedIndex : MonoBehaviour {
    private void Start() {
        SceneDetails.LastSelectedLesson = -1;
        SceneDetails.TaskCount = 0;
        SceneDetails.TaskIndex = 0;
    }
}
