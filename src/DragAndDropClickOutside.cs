/*
 * Passes a pointer press on this object to every DragAndDropLogic in the same scene as an outside
 * click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDropClickOutside : MonoBehaviour,  IPointerDownHandler
{
   [SerializeField]
   DragAndDropLogic[] dragAndDropLogics;

   public void Awake()
   {
      // Finds all DragAndDropLogic objects, inactive ones included, then keeps only those in this
      // object's scene, so presses do not reach logic in other loaded scenes.
      dragAndDropLogics = FindObjectsByType<DragAndDropLogic> (FindObjectsInactive.Include, FindObjectsSortMode.None);
      List <DragAndDropLogic> dragAndDropLogics1 = new List<DragAndDropLogic>();
        
        for (int i=0;i< dragAndDropLogics.Length;i++)
      {
         if (dragAndDropLogics[i].gameObject.scene == gameObject.scene)
         {
            dragAndDropLogics1.Add(dragAndDropLogics[i]);
         }
      }
      dragAndDropLogics = dragAndDropLogics1.ToArray();
    }

   public void MouceDown()
   {
      for (int i = 0; i < dragAndDropLogics.Length; i++)
      {
         dragAndDropLogics[i].OutsidePointClicked();
      }
   }

   public void OnPointerDown(PointerEventData eventData)
   {
      MouceDown();
   }
}
