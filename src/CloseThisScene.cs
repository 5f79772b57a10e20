/*
 * Pressing this object asynchronously unloads the scene it belongs to, identified by its build
 * index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CloseThisScene : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(gameObject.scene.buildIndex);
    }
}
