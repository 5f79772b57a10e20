/*
 * Pressing this object stores the serialized environment in the static SceneDetails.Enviroment,
 * where other code can read it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeEnvironment_Click : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] Enviroment Target_Environment;

    public void OnPointerDown(PointerEventData eventData)
    {        
        SceneDetails.Enviroment = Target_Environment;
    }
}
