/*
 * Logs a console message each time this component's object is disabled or enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Detective_WhoDissabledMe : MonoBehaviour
{

    public void OnDisable()
   {
      Debug.Log(" ************************WHO DISSABLED ME");
   }

   public void OnEnable()
   {
      Debug.Log(" WHO enabled ME");
   }
}
