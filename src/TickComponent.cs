using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TickComponent : MonoBehaviour
{
	public List<FourStateTickButtonMultipleTickSentences> ListOfButtonScr = new List<FourStateTickButtonMultipleTickSentences>();

	public List<int> IndexesOfCorrectAnswers = new List<int>();
	public List<bool> isButtonSelected = new List<bool>();

	public TickLogic tickLogic;

	public SoloCheckButton soloCheckButton;

	public OrangeBlueToggleButton ShowCorrectButton;

	public bool isCheckSetActive ;


	public bool isChecked;

	public bool atleastOnSlotIsActive;

	//If we want to change the number of max selectable buttons, make sure to tick this to have ADVANCED validation
	public bool IWantToSetMaxSelectedButtons; 

	[Header("Max Selectable Buttons")]
	public int maxSelectableButtons = 1;

	private List<int> currentlySelectedButtons = new List<int>();

	/// <summary>
	/// Unless IWantToSetMaxSelectedButtons is ticked, the limit always follows the number of
	/// correct answers, so the user can never select more buttons than there are correct answers.
	/// </summary>
	private void OnValidate()
	{
		if (ListOfButtonScr != null && !IWantToSetMaxSelectedButtons)
		{
			maxSelectableButtons = IndexesOfCorrectAnswers.Count;
		}
	}

	/// <summary>
	/// isButtonSelected must have an entry for each button, matched by index with ListOfButtonScr;
	/// _id must be a valid index.
	/// </summary>
	public void ButtonPressed(int _id)
    {
		if(isButtonSelected[_id] == true)
        {
			isButtonSelected[_id] = false;
			currentlySelectedButtons.Remove(_id);
		}
        else
        {
			// When the limit is reached, the oldest selection is removed first. With a limit of 2
			// and buttons 0 and 1 selected, pressing 3 clears 0 and leaves 1 and 3.
			if (currentlySelectedButtons.Count >= maxSelectableButtons && currentlySelectedButtons.Count > 0)
			{
				int _indexToRemove = currentlySelectedButtons[0];
				isButtonSelected[_indexToRemove] = false;
				ListOfButtonScr[_indexToRemove].ChangeButtonState();
				currentlySelectedButtons.RemoveAt(0);
			}
			isButtonSelected[_id] = true;
			currentlySelectedButtons.Add(_id);
		}

		if (tickLogic.thereCanOnlyBeOne)
		{
			DisableTheOtherButtonsOfComponent(_id);
		}

		// The check button is switched only when the selection changes between empty and not
		// empty, and isCheckSetActive keeps it from being turned on twice.
		atleastOnSlotIsActive = currentlySelectedButtons.Count > 0;

		if (atleastOnSlotIsActive && !isCheckSetActive) //if atleast one button is selected we can check the answer
		{
			tickLogic.SetActiveAndUntoggleTheCheckButton();
			ActivateCheckButton();
			isCheckSetActive = true;
		}
		else if(!atleastOnSlotIsActive) 
		{
			soloCheckButton.DisableSmallButton();
			tickLogic.ShouldWeDisabletheCheckButton();
			isCheckSetActive = false;
		}

    }

	private void DisableTheOtherButtonsOfComponent(int _id)
	{
		for (int i = 0; i < ListOfButtonScr.Count; i++)
		{
			if (ListOfButtonScr[i].isSelected && i != _id)
			{
				isButtonSelected[i] = false;
				ListOfButtonScr[i].ChangeButtonState();
			}

		}

	}


	public void ActivateCheckButton()
    {
		soloCheckButton.EnableSmallButton();
    }



	public void SoloCheckButtonPressed() // This is when we press the button on this specific component, not the CHECK BUTTON that applies for all components
	{
		soloCheckButton.isSelected = !soloCheckButton.isSelected;
		SoloCheck(true);
	}



	/// <summary>
	/// Returns true only when the button is toggled on and there are no errors. A correct button
	/// left unticked and a wrong button that is ticked each count as one error.
	/// </summary>
	public bool SoloCheck(bool PlaySound)
	{
		bool _checkResult = true; // There are only two checks possible if we press SoloCheck (correct , wrong)

		if (soloCheckButton.isSelected)
		{
			isChecked = true;
			tickLogic.CompareCheckedAgainstActive();
			int errorCounter = 0;

			for (int i = 0; i < isButtonSelected.Count; i++)
			{
				if (!isButtonSelected[i])
				{
					ListOfButtonScr[i].SetToDefault(true);
				}

				// While checked, the answer buttons ignore clicks until the check is toggled off.
				ListOfButtonScr[i].GetComponent<Image>().raycastTarget = false;

				if (IndexesOfCorrectAnswers.IndexOf(i) != -1)
				{

					if (isButtonSelected[i])
					{
						ListOfButtonScr[i].SetToCorrect(true);
					}

					else
					{
						errorCounter++;
					}

				}

				else
				{
					if (isButtonSelected[i])
					{
						ListOfButtonScr[i].SetToWrong(true);
						errorCounter++;
					}

				}
			}

			if (PlaySound)
			{
				SoundManager_static.PlayExerciseResult(errorCounter == 0);
			}
		
			if (errorCounter == 0)
			{
				soloCheckButton.ChangeToCorrect();
			}
			else
			{
				soloCheckButton.ChangeToWrong();
				RevealTheShowCorrectButton();
			}

			if(errorCounter != 0) { _checkResult = false; }
		}

		else
		{
			// Unchecking brings back clicks and default looks, and hides the show-correct button
			// again.
			isChecked = false;
			ButtonActions.SilentlyUntoggle(UIButton.Check);
			for (int i = 0; i < isButtonSelected.Count; i++)
			{
				ListOfButtonScr[i].GetComponent<Image>().raycastTarget = true;
				ListOfButtonScr[i].SetToDefault(!ListOfButtonScr[i].isSelected);
				soloCheckButton.ChangeToCheckBlue();
				// The cast to bool is Unity's null check, so an unassigned show-correct button is
				// skipped.
				if ((bool)ShowCorrectButton)
				{
					ShowCorrectButton.gameObject.SetActive(false);
					ShowCorrectButton.isSelected = false;
				}

				

			}

			_checkResult = false;
		}


		return _checkResult;
	}

	public void RevealTheShowCorrectButton()
    {
		if ((bool)ShowCorrectButton)
		{
			ShowCorrectButton.gameObject.SetActive(true);
			ShowCorrectButton.SetButtonColorToBlue();
		}

	}

	public void ShowCorrectButtonPressed()
    {
		SoloShowCorrect();

    }

	/// <summary>
	/// When toggled on, this shows the answer key; when toggled off, it shows the player's ticks
	/// again with right and wrong marks.
	/// </summary>
	public void SoloShowCorrect() 
	{
		if (ShowCorrectButton.isSelected)
		{
			for (int i = 0; i < isButtonSelected.Count; i++)
			{
				if (IndexesOfCorrectAnswers.IndexOf(i) != -1)
				{					
					ListOfButtonScr[i].SetToCorrect(true);
				}
				else
				{
					ListOfButtonScr[i].SetToDefault(true);
				}
			}
		}
		else
		{
			for (int i = 0; i < isButtonSelected.Count; i++)
			{
				if (IndexesOfCorrectAnswers.IndexOf(i) != -1)
				{
					if (isButtonSelected[i])
					{
						ListOfButtonScr[i].SetToCorrect(true);
					}

				}

				else
				{
					if (isButtonSelected[i])
					{
						ListOfButtonScr[i].SetToWrong(true);
					}

				}

				if (!isButtonSelected[i])
				{
					ListOfButtonScr[i].SetToDefault(true);
				}

			}
		}

	}


	/// <summary>
	/// Passes only if every correct index is ticked and nothing else is, which is the same rule as
	/// errorCounter being 0.
	/// </summary>
	public bool AreMyOptionsAllCorrect()
	{

		for (int i = 0; i < ListOfButtonScr.Count; i++)
		{

			if (IndexesOfCorrectAnswers.Contains(i)) // I know that this index is correct
			{
				if (!isButtonSelected[i]) // if my option in this index is not selected
				{
					// false because i was supposed to select it
					return false; 
				}
				

			}
			else // if this index is not correct
			{
				if (isButtonSelected[i]) // if my option in this index is selected
                {
					// false because i was supposed to unselect it
					return false;
				}
			}

		}

		return true;

	}

}
