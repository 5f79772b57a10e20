/*
 * Pressing this object calls Reset on the first GameMaster found in the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

 public class ResetSceneButton : MonoBehaviour, IPointerDownHandler
{


  public void OnPointerDown(PointerEventData eventData)

    {

        FindFirstObjectByType<GameMaster>().Reset();

    }



}
