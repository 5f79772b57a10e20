/*
 * On the first pointer-down, asks the first GameMaster found to load linkedScenePath and resets
 * the cursor; clickedBefore makes every later press do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadSceneOnClick : MonoBehaviour,IPointerDownHandler
{
    [SerializeField]
    public  string linkedScenePath;
    private    bool clickedBefore=false;


    public void OnPointerDown(PointerEventData eventData)
    {
        if (clickedBefore)
        return;
        FindFirstObjectByType<GameMaster>().LoadSceneByPath(linkedScenePath);
        clickedBefore = true;
        CursorControllerStatic.CursorToDefault();
    }
}
