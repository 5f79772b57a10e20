/*
 * On disable, finds the first MyUIDropDown in the scene and re-enables and renames the configured
 * book type entry.
 */
using UnityEngine;

public class OnSceneUnloadEnableMyUIDropDown : MonoBehaviour
{
    MyUIDropDown dropDown;
    public int targetBooktypeIndex;
    public void OnDisable()
    {                
        dropDown = FindFirstObjectByType<MyUIDropDown>();
        dropDown.External_EnableAndRenameBookType(targetBooktypeIndex);
    }
}
