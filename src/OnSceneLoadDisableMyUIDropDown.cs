/*
 * On enable, finds the first MyUIDropDown in the scene and disables and renames the configured
 * book type entry.
 */
using UnityEngine;

public class OnSceneLoadDisableMyUIDropDown : MonoBehaviour
{
    MyUIDropDown dropDown;
    public int targetBooktypeIndex;
    public void OnEnable()
    {
        dropDown = FindFirstObjectByType<MyUIDropDown>();
        dropDown.External_DisableAndRenameBookType(targetBooktypeIndex);
    }
}
