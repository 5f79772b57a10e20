/*
 * Checks drag-and-drop slots and shows their answers; each slot is matched by index to a check
 * button and an optional show-correct toggle. Check, MassCheck and UnCheck lock or unlock a slot,
 * color its text green, red or blue, and write the chosen button's label or the slot's finalForm.
 * The show methods write the correct label instead, a dash for slots whose correctID is 100, or
 * both accepted answers. Labels come from dragAndDropLogic.ListWithAllButtons, indexed by the
 * slot's selectedID or correctID. A selectedID of -1 marks an empty slot. RevertingASlot redraws a
 * slot after its content changes and checks it again if its check button is selected.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragAndDropComponent : MonoBehaviour
{
   /// <summary>
   /// Green used for correct text; other states use Color.red, Color.green or the logic's
   /// ValrirexBlue.
   /// </summary>
   Color ValrirexGreen = new Color(0.129f, 0.592f, 0.247f, 1);
   /// <summary>
   /// Per-slot arrays share one index: slots[i] goes with soloCheckButtons[i] and, if present,
   /// soloCheckCorrectButtons[i]. Each slot's first child holds the TMP_Text that gets recolored
   /// and rewritten.
   /// </summary>
   public GameObject[] slots = new GameObject[2];
   public SoloCheckButton[] soloCheckButtons = new SoloCheckButton[2];
   /// <summary>
   /// May be shorter than slots or hold nulls, which is why callers check Length &gt;= ID + 1 and
   /// null before use.
   /// </summary>
   public GameObject[] soloCheckCorrectButtons = new GameObject[2];
   public DragAndDropLogic dragAndDropLogic;

   public bool ShowAllActivated = false;

   /// <summary>
   /// Toggles one slot's check and tells the logic the new state first. Selecting passes Check's
   /// result to SoundManager_static.PlayExerciseResult. Deselecting reverts the slot through
   /// UnCheck and hides its show-correct button.
   /// </summary>
   public void MonoCheckPressed(SoloCheckButton soloCheckButton)
   {
      soloCheckButton.isSelected = !soloCheckButton.isSelected;
      dragAndDropLogic.SoloCheckButtonPressed(soloCheckButton.isSelected);
      if (soloCheckButton.isSelected)
      {
         SoundManager_static.PlayExerciseResult(Check(soloCheckButton));
      }
      else
      {
         UnCheck(soloCheckButton);
			// Length >= ID + 1 means an entry exists at ID: with two entries, IDs 0 and 1 pass and
			// ID 2 is skipped.
			if (soloCheckCorrectButtons.Length >= soloCheckButton.ID+1)
            if (soloCheckCorrectButtons[soloCheckButton.ID])
               soloCheckCorrectButtons[soloCheckButton.ID].SetActive (false);
		}
   }

   /// <summary>
   /// Checks slot ID without toggling. A right answer turns green, and its text changes only when
   /// finalForm is set. A wrong answer turns red and shows the show-correct toggle.
   /// </summary>
   public void MassCheck(int ID)
   {
      slots[ID].GetComponent<DragAndDropSlot>().DissableSlot();
      if (slots[ID].GetComponent<DragAndDropSlot>().IsSlotCorrect())
      {
         slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;
         if (slots[ID].GetComponent<DragAndDropSlot>().finalForm != string.Empty)
         {
            slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().text = slots[ID].GetComponent<DragAndDropSlot>().finalForm;
         }
         soloCheckButtons[ID].ChangeToCorrect();
      }
      else
      {
         slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().color = Color.red;
         soloCheckButtons[ID].ChangeToWrong();
         if (soloCheckCorrectButtons.Length >= ID + 1)
            if (soloCheckCorrectButtons[ID])
            {
				// If the toggle was showing the correct answer, the chosen label is put back and
				// the toggle reset, so the red text matches what was placed.
				if (soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().isSelected)
				{
					slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[ID].GetComponent<DragAndDropSlot>().selectedID];
					soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().isSelected = false;
                    soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();
                }
				soloCheckCorrectButtons[ID].SetActive(true);
			}

		}

      // Set directly rather than toggled, so checking the same slot again leaves it selected.
      soloCheckButtons[ID].isSelected = true;

   }
   /// <summary>
   /// Locks the slot and returns whether its answer is right. A right answer shows finalForm, or
   /// else the chosen label, in green. A wrong answer shows the chosen label in red, and any
   /// show-correct toggle is reset and made visible.
   /// </summary>
   public bool Check(SoloCheckButton soloCheckScript)
   {
      slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().DissableSlot();
      if (slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().IsSlotCorrect())
      {

         if (slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().finalForm != string.Empty)
         {
            slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().text = slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().finalForm;
         }
         else 
         {
            slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().selectedID];
         }

         slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;
         soloCheckScript.ChangeToCorrect();
         return true ;
      }
      else
      {
         slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().color = Color.red;

         slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().selectedID];

      soloCheckScript.ChangeToWrong();
         if (soloCheckCorrectButtons.Length >= soloCheckScript.ID + 1)
            if (soloCheckCorrectButtons[soloCheckScript.ID])
            {
                soloCheckCorrectButtons[soloCheckScript.ID].GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();
                soloCheckCorrectButtons[soloCheckScript.ID].GetComponent<OrangeBlueToggleButton>().isSelected = false;
                soloCheckCorrectButtons[soloCheckScript.ID].SetActive(true);
            }
         return false;
      }
   }
   /// <summary>
   /// Undoes a check: chosen label in blue, slot unlocked, check button back to blue and
   /// unselected, show-correct toggle reset and hidden.
   /// </summary>
   public void UnCheck(SoloCheckButton soloCheckScript)
   {
      slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().color = dragAndDropLogic.ValrirexBlue;
      slots[soloCheckScript.ID].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().selectedID];
      slots[soloCheckScript.ID].GetComponent<DragAndDropSlot>().EnableSlot();
      soloCheckScript.ChangeToCheckBlue();
      soloCheckScript.isSelected = false;

		if (soloCheckCorrectButtons.Length >= soloCheckScript.ID + 1)
			if (soloCheckCorrectButtons[soloCheckScript.ID])
			{
                soloCheckCorrectButtons[soloCheckScript.ID].GetComponent<OrangeBlueToggleButton>().isSelected = false;
                soloCheckCorrectButtons[soloCheckScript.ID].GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();
                soloCheckCorrectButtons[soloCheckScript.ID].SetActive(false);
			}
	}

   /// <summary>
   /// Handles one slot's show-correct toggle. With the toggle selected the correct answer is shown
   /// in green: under CheckByGroups only finalForm or the correct label, otherwise also a dash for
   /// correctID 100 and both labels for multi-answer slots. With the toggle off the chosen label is
   /// shown in green or red.
   /// </summary>
   public void SoloShowButtonPressed(int id)
   {
      if (dragAndDropLogic.CheckByGroups && soloCheckCorrectButtons[id].GetComponent<OrangeBlueToggleButton>().isSelected)
      {
         if (slots[id].GetComponent<DragAndDropSlot>().finalForm != string.Empty)
         {
            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = slots[id].GetComponent<DragAndDropSlot>().finalForm;
         }
         else
         {
            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID];
         }
         slots[id].transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;
      }
      else
      {
         if (soloCheckCorrectButtons[id].GetComponent<OrangeBlueToggleButton>().isSelected)
         {
            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;
            if (slots[id].GetComponent<DragAndDropSlot>().finalForm != string.Empty)
            {
               slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = slots[id].GetComponent<DragAndDropSlot>().finalForm;
            }
            else if (slots[id].GetComponent<DragAndDropSlot>().correctID == 100)
            {
               slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = "-";
            }
            else
            {
               if (slots[id].GetComponent<DragAndDropAcceptMultipleAnswers>())
               {
                  // Joins both accepted labels, e.g. is / are when correctID and
                  // additionalCorrectAnswer point to buttons with those texts.
                  slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID] + " / "+ dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropAcceptMultipleAnswers>().additionalCorrectAnswer];
               }
               else
               {
                  slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID];
               }
            }
         }
         else // showing the mistakes
         {
            print(slots[id].name);
              // Compares label text rather than IDs, so buttons with equal text count as the same
              // answer: selectedID 5 and correctID 2 both reading the turn green. A correctID of
              // 100 always gives red here.
              if (slots[id].GetComponent<DragAndDropSlot>().correctID != 100 && dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().selectedID] == dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID])
              {
                  slots[id].transform.GetChild(0).GetComponent<TMP_Text>().color = Color.green;
              }
              else
              {
                 slots[id].transform.GetChild(0).GetComponent<TMP_Text>().color = Color.red;
              }

            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().selectedID];
         }
      }

      
   }
   /// <summary>
   /// Writes the correct answer in green for Show All, in priority order. finalForm wins and
   /// returns early. Multi-answer slots return with one or both labels, depending on
   /// includeMeInShowAll. Then correctID 100 shows a dash, and only then is the plain correct label
   /// written.
   /// </summary>
   public void AllShowButtonPressed(int id)
   {
      slots[id].transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;

      if (slots[id].GetComponent<DragAndDropSlot>().finalForm != string.Empty)
      {
         slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = slots[id].GetComponent<DragAndDropSlot>().finalForm;
         return;// we dont want this text to be substitued
      }
      else if (slots[id].GetComponent<DragAndDropAcceptMultipleAnswers>())
      {
         if (slots[id].GetComponent<DragAndDropAcceptMultipleAnswers>().includeMeInShowAll)
         {
            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID] + " / " + dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropAcceptMultipleAnswers>().additionalCorrectAnswer];
         }
         else
		 {
            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID];
         }
        return;
      }
            
            
         // for empty spaces :
         if (slots[id].GetComponent<DragAndDropSlot>().correctID == 100)
         {
            slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = "-";
            return;
         }
         slots[id].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[id].GetComponent<DragAndDropSlot>().correctID];
   }

   public void SlotClicked(DragAndDropSlot slotScript)
   {
      // solo input
      dragAndDropLogic.DragSlotClicked(slotScript);
   }

   /// <summary>
   /// Skips null entries, so the array may have gaps.
   /// </summary>
   public void DissableAllSlots()
   {
       for (int i = 0; i < slots.Length; i++)
       {
            if (slots[i] != null)
            {
                slots[i].GetComponent<DragAndDropSlot>().DissableSlot();
            }
       }
   }
   /// <summary>
   /// selectedID -1 marks an empty slot; any other value indexes the logic's button lists.
   /// </summary>
   public bool SlotIsEmpty(int ID)
   {
      if (slots[ID].GetComponent<DragAndDropSlot>().selectedID == -1 )
      {
         return true;
      }
      return false;
   }


   /// <summary>
   /// Redraws slot ID after its answer changes. An empty slot is cleared and unlocked. Otherwise
   /// the chosen button may be grayed, and the slot is either checked again or shown unchecked in
   /// blue, depending on its check button.
   /// </summary>
   public void RevertingASlot(int ID)
   {

      if (slots[ID].GetComponent<DragAndDropSlot>().selectedID == -1)
      {
         slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().text = "";
         slots[ID].GetComponent<DragAndDropSlot>().EnableSlot();
      }
      else
      {
         // With ThereCanBeOnlyOne the chosen button is grayed straight away. Otherwise it is
         // grayed only once buttonUsageCounter for it equals numberOfSlots, e.g. 3 uses with 3
         // slots.
         if (dragAndDropLogic.ThereCanBeOnlyOne)
         {
            dragAndDropLogic.ChangeToGray(dragAndDropLogic.Buttons[slots[ID].GetComponent<DragAndDropSlot>().selectedID]);
         }
         else
         {
             if (dragAndDropLogic.buttonUsageCounter[slots[ID].GetComponent<DragAndDropSlot>().selectedID] == dragAndDropLogic.numberOfSlots)
             {
                 dragAndDropLogic.ChangeToGray(dragAndDropLogic.Buttons[slots[ID].GetComponent<DragAndDropSlot>().selectedID]);
             }
         }

         // A slot whose check button is selected is run through Check again for its new answer. If
         // its show-correct toggle was on, the toggle is reset to blue and unselected after the
         // check.
         if (soloCheckButtons[ID].GetComponent<SoloCheckButton>().isSelected)
         {
            if (soloCheckCorrectButtons.Length >= ID + 1)
            {
               if (soloCheckCorrectButtons[ID])
               {
                  if (soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().isSelected)
                  {
                     Check(soloCheckButtons[ID]);
                     soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().SetButtonColorToBlue();
                     soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().isSelected = false;
                  }
                  else
                  {
                     Check(soloCheckButtons[ID]);
                  }
									if (soloCheckCorrectButtons[ID].GetComponent<OrangeBlueToggleButton>().isSelected)
									{
										AllShowButtonPressed(ID);
									}
							}
               else
						{
							Check(soloCheckButtons[ID]);
                  }
					}
				}
         else
         {
            // An unchecked slot just shows the new label in blue and stays open for further drops.
            slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().text = dragAndDropLogic.ListWithAllButtons[slots[ID].GetComponent<DragAndDropSlot>().selectedID];
            slots[ID].transform.GetChild(0).GetComponent<TMP_Text>().color = dragAndDropLogic.ValrirexBlue;
            slots[ID].GetComponent<DragAndDropSlot>().EnableSlot();
            soloCheckButtons[ID].GetComponent<SoloCheckButton>().ChangeToCheckBlue();
            if (dragAndDropLogic.ThereCanBeOnlyOne)
            {
               dragAndDropLogic.ChangeToGray(dragAndDropLogic.Buttons[slots[ID].GetComponent<DragAndDropSlot>().selectedID]);
            }
         }


      }




   }

   public void ButtonPressed(int ID)
   {
      if (ShowAllActivated)
      {
      }
   }

   /// <summary>
   /// Only sets ShowAllActivated; nothing in this class clears it.
   /// </summary>
   public void Show()
   {
      ShowAllActivated = true;
   }
}
