/*
 * Lets an answer button be placed either by tapping (isTapTap) or by dragging a half-transparent
 * copy that follows the mouse. A click reports the button to DragAndDropLogic. In drag mode the
 * click also starts a coroutine that clones the button under the logic's grandparent and moves the
 * clone until pointer up. Pointer up stops the coroutine and destroys the clone, then either
 * triggers the slot under the mouse or clears isToggled and reports the button again. Hovering
 * turns slot highlighting on and off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EditorTools;
using UnityEngine.EventSystems;

public class DragAndDropButton : MonoBehaviour,IPointerUpHandler
   , IPointerEnterHandler, IPointerExitHandler
{
   public bool isEnabled = true;
   public bool isToggled = false;
   public int ID = 0;
   public DragAndDropLogic dragAndDropLogic;
   public bool isMouseDown = false;
   IEnumerator DragButtonCoroutine;
   GameObject CloneButton;

   // For multiple correct answers !
    public List<int> GroupID=new List<int>();   

    public void ButtonClicked()
   {
       if (dragAndDropLogic)
        {
                if (dragAndDropLogic.isTapTap)
                {
                   isToggled=!isToggled;
                   dragAndDropLogic.DragButtonClicked(this);
                }
                else
               {
                  isToggled = true;
                  dragAndDropLogic.DragButtonClicked(this);
                  
                  // The handle is kept so OnPointerUp can stop this exact run.
                  DragButtonCoroutine = DraggingButton_coroutine();
                  StartCoroutine(DragButtonCoroutine);
                }
        }

      

   }
    
   public IEnumerator DraggingButton_coroutine()
   {
      isMouseDown = true;
      if (dragAndDropLogic)
      {
         CloneButton = Instantiate(gameObject, dragAndDropLogic.transform.parent.parent);
      }
      // The copy loses its button, cursor and event scripts and stops being a raycast target, so
      // pointer events pass through it to whatever lies underneath.
      Destroy(CloneButton.GetComponent<DragAndDropButton>());
      Destroy(CloneButton.GetComponent<HandCursorUI>());
      Destroy(CloneButton.GetComponent<EventTrigger>());
      CloneButton.GetComponent<Image>().raycastTarget = false;
      CloneButton.GetComponent<Image>().maskable = false;
      CloneButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
      if (CloneButton.transform.childCount == 2)
      {
         Destroy(CloneButton.transform.GetChild(1).gameObject);
      }

      while (isMouseDown)
      {
         // Follows the mouse in screen coordinates each frame until OnPointerUp clears
         // isMouseDown.
         CloneButton.transform.position = Input.mousePosition;
         yield return null;
      }
   }


   public void OnPointerUp(PointerEventData eventData)
   {
      if (dragAndDropLogic && dragAndDropLogic.isTapTap == false)
      {
         isMouseDown = false;
         StopCoroutine(DragButtonCoroutine);
         Destroy(CloneButton);
         // A drop over a slot lets that slot handle it; otherwise isToggled is cleared and the
         // button is reported to the logic again.
         if (dragAndDropLogic.slotUnderDraggingMouse)
         {
            dragAndDropLogic.slotUnderDraggingMouse.TriggerClickFromDrop();
         }
         else
         {
            isToggled = false;
            dragAndDropLogic.DragButtonClicked(this);
         }
      }
   }

   public void OnPointerEnter(PointerEventData eventData)
   {
      dragAndDropLogic.HighlightTheSlots(true);
   }

   public void OnPointerExit(PointerEventData eventData)
   {
      dragAndDropLogic.HighlightTheSlots(false);
   }

}
