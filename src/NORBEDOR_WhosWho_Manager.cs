/*
 * Runs a round-based slot puzzle. Start launches a coroutine that polls every drag-and-drop slot's
 * selectedID every 0.1 s and runs the round check whenever any value changes. A round passes when
 * each slot listed in ActiveSlots[round] holds its correctID and each index still in
 * mustBeEmptySlot holds -1. Passing locks those slots, plays the success sound and advances round,
 * which shrinks mustBeEmptySlot and animates in the next clue. After the last entry of
 * ActiveSlots, polling stops and the celebration begins.
 */
using BNG;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NORBEDOR_WhosWho_Manager : MonoBehaviour
{
	[SerializeField]
	GameObject startGame;
	[SerializeField]
	GameObject whitePanel;
	[SerializeField]
	GameObject buttonNext;
	[SerializeField]
	GameObject FloatingPanel;
	[SerializeField]
	GameObject iconTitle;
	/// <summary>
	/// Guard that lets Begin act on its first call only.
	/// </summary>
	bool disableNext = true;


	/// <summary>
	/// Index into ActiveSlots and clues. It is -1 until the first GoToNextRound raises it to 0.
	/// </summary>
	public int round = -1;

	/// <summary>
	/// One entry per round, each listing indices into dragAndDropSlots that must hold their correct
	/// IDs in that round.
	/// </summary>
	[SerializeField]
	List<ActiveSlotThisRound> ActiveSlots = new List<ActiveSlotThisRound>();
	[SerializeField]
	List<int> oldSelectedIDValues = new List<int>();
	[SerializeField]
	List<int> newSelectedIDValues = new List<int>();
	/// <summary>
	/// Slot indices that must be empty (-1) for a round to pass. Each round's own slots are removed
	/// as it starts, so slots from earlier rounds stay filled without failing later checks.
	/// </summary>
	[SerializeField]
	List<int> mustBeEmptySlot;
	/// <summary>
	/// Read as clues[round], so it needs at least ActiveSlots.Count entries.
	/// </summary>
	[SerializeField]
	List<string> clues;

	[SerializeField]
	List<DragAndDropSlot> dragAndDropSlots;
	[SerializeField]
	TMP_Text clueTMP;
	[SerializeField]
	CelebrationManager celebrationManager;


	bool changeMade = false;

	/// <summary>
	/// Kept so GoToNextRound can stop this exact polling instance.
	/// </summary>
	IEnumerator CheckSlotsCoroutine;
	WaitForSeconds pointOne = new WaitForSeconds(0.1f);
	WaitForSeconds pointZeroOne = new WaitForSeconds(0.01f);

	public SAButton mySAButton;
	public Scrollbar VerticalScrollBar1;
	SAMaster saMaster;
    public Image ColoringFrame;
    public TMP_Text TMPClueNumber;

    public void StartGame()
	{
		saMaster.RequestToPlaySASound(null);
		MyGameUtilities.ScrollDown(VerticalScrollBar1, 0.4f );
		SoundManager_static.StopAudioFX();
		startGame.SetActive(false);
		whitePanel.SetActive(false);
		GoToNextRound();
	}

	/// <summary>
	/// Change detector. For example, if slot 2's selectedID goes from -1 to 5, changeMade becomes
	/// true and old[2] becomes 5. The next tick sees no difference, so each change triggers exactly
	/// one round check.
	/// </summary>
	IEnumerator CheckSlots_coroutine()
	{
		while (true)
		{
			changeMade = false;
			yield return pointOne;

			//Populate new Values List
			for (int i = 0; i < newSelectedIDValues.Count; i++)
			{
				if (i < dragAndDropSlots.Count)
				{
					newSelectedIDValues[i] = dragAndDropSlots[i].selectedID;
				}
			}

			//compare new values to old values
			//if different then new(i) to old(i) and make changeMade true
			for (int i = 0; i < newSelectedIDValues.Count; i++)
			{
				if (i < oldSelectedIDValues.Count)
				{
					if (newSelectedIDValues[i] != oldSelectedIDValues[i])
					{
						changeMade = true;
					}
						// Copied back even when equal, so the old list always mirrors the last
						// poll.
						oldSelectedIDValues[i] = newSelectedIDValues[i];
				}
			}



			if (changeMade)
			{
				print("changeMade");
				CheckIfRoundIsCorrect();
			}

		}

	}
    /// <summary>
    /// Slot lists are sized here, so dragAndDropSlots must be assigned before Start runs.
    /// </summary>
    private void Start()
    {
        saMaster = GetComponent<SAMaster>();
        // Filled with zeros; each poll overwrites them from the slots.
        newSelectedIDValues = new List<int>(new int[dragAndDropSlots.Count]);

		for (int i = 0; i < dragAndDropSlots.Count; i++)
		{
			// Seeded with -1, the empty marker, so slots that start empty cause no check on the
			// first poll.
			oldSelectedIDValues.Add(-1);
		}

		CheckSlotsCoroutine = CheckSlots_coroutine();
		StartCoroutine(CheckSlotsCoroutine);

		ResetGame();
	}

	private void ResetGame()
	{
		round = -1;
	}
	void GoToNextRound()
	{
		Debug.Log($"GoToNextRound Current round: {round}" );

		// With three entries, rounds 0, 1 and 2 advance normally. A call made while round is 2
		// takes the else branch.
		if (round < ActiveSlots.Count - 1)
		{
			round++;
			Debug.Log($"Round increased to: {round}");

			// Must follow the increment because it reads ActiveSlots[round].
			RemoveActiveSlotsFromMustBeEmpty();

			// mySAButton's ID steps up once per round.
			mySAButton.ID++;
			MyGameUtilities.ScrollDown(VerticalScrollBar1, 0.4f );
			StartCoroutine(UpdateTheClueTMP_coroutine());

		}
		else
		{
			Debug.Log("Last round");

            StopCoroutine(CheckSlotsCoroutine);

            Celebration();
		}

	}

	void Celebration()
	{
		celebrationManager.BeginCelebration("Well done!<br>You found who's who");
	}


	/// <summary>
	/// Clue swap timed in 0.1 s steps. It waits 0.4 s, darkens the frame, then shows "Clue N"
	/// (round 0 gives "Clue 1"). It changes clueTMP while the frame is dark, then hides the number
	/// and fades the frame back to white, about 1.9 s in all.
	/// </summary>
	IEnumerator UpdateTheClueTMP_coroutine()
	{
        yield return pointOne;
        yield return pointOne;
        yield return pointOne;
        yield return pointOne;



        LeanTween.color(ColoringFrame.transform as RectTransform, Color.black,0.4f);

        yield return pointOne;
        yield return pointOne;
        yield return pointOne;
        yield return pointOne;

        TMPClueNumber.enabled = true;
        TMPClueNumber.text = "Clue "+ (round+1);
        LeanTween.color(TMPClueNumber.transform as RectTransform, Color.white, 0.2f);

        yield return pointOne;
        yield return pointOne;
        yield return pointOne;
        yield return pointOne;

        clueTMP.text = clues[round];

        yield return pointOne;

        TMPClueNumber.enabled = false;
        LeanTween.color(TMPClueNumber.transform as RectTransform, Color.black, 0.2f);

        yield return pointOne;
        yield return pointOne;

        LeanTween.color(ColoringFrame.transform as RectTransform, Color.white, 0.4f);

        yield return pointOne;
        yield return pointOne;
        yield return pointOne;
        yield return pointOne;
    }


	/// <summary>
	/// Correct slots are checked first, then the empty ones. Only when both pass are the sound, the
	/// lock and the advance run, and in that order, so DisableActiveSlots still uses the finished
	/// round's index.
	/// </summary>
	private void CheckIfRoundIsCorrect()
	{
		if (!CheckAllTheActiveSlotsAreCorrect())
		{
			print("CheckAllTheActiveSlotsAreCorrect");

			return;
		}

        if (!CheckIfAllTheOtherSlotsAreEmpty())
		{
            print("CheckIfAllTheOtherSlotsAreEmpty");
            return;
		}

			
			SoundManager_static.PlayExerciseResult(true);
			DisableActiveSlots();
			print(" GoToNextRound");

			GoToNextRound();
		
	}

	/// <summary>
	/// Turning off raycastTarget on each slot's Image stops further pointer interaction with solved
	/// slots. Each slot needs an Image component.
	/// </summary>
	private void DisableActiveSlots()
	{
		for (int i = 0; i < ActiveSlots[round].Slot.Count; i++)
		{

			dragAndDropSlots[ActiveSlots[round].Slot[i]].GetComponent<Image>().raycastTarget = false;

		}

	}

	/// <summary>
	/// Example: mustBeEmptySlot {0,1,2,3} and round slots {1,3} leave {0,2}.
	/// </summary>
	private void RemoveActiveSlotsFromMustBeEmpty()
	{
		foreach (var slot in ActiveSlots[round].Slot)
		{
			if (mustBeEmptySlot.Contains(slot))
			{
				mustBeEmptySlot.Remove(slot);
			}
		}
	}

	/// <summary>
	/// Returns false at the first slot whose selectedID differs from correctID. A round with an
	/// empty Slot list passes.
	/// </summary>
	bool CheckAllTheActiveSlotsAreCorrect()
	{
		for (int i = 0; i < ActiveSlots[round].Slot.Count; i++)
		{
			print($"examining slot{ActiveSlots[round].Slot[i]}");
			{
				

				if (dragAndDropSlots[ActiveSlots[round].Slot[i]].selectedID != dragAndDropSlots[ActiveSlots[round].Slot[i]].correctID) { return false; }
			}
		
		}

		return true;
	}

	/// <summary>
	/// Advances to round 0 and swaps the title for the floating panel. Later calls do nothing.
	/// </summary>
	public void Begin()
    {
		if (disableNext)
		{
			disableNext = false;
			GoToNextRound();
			iconTitle.SetActive(false);
			FloatingPanel.SetActive(true);
			buttonNext.SetActive(false);
		}
    }
	/// <summary>
	/// -1 marks an empty slot. An empty mustBeEmptySlot list passes.
	/// </summary>
	bool CheckIfAllTheOtherSlotsAreEmpty()
	{
		for (int i = 0; i < mustBeEmptySlot.Count; i++)
		{
			if (dragAndDropSlots[mustBeEmptySlot[i]].selectedID != -1)
			{
				Debug.Log("Found slot that should be empty" + dragAndDropSlots[mustBeEmptySlot[i]].gameObject.name);
				return false;
			}
		}

		Debug.Log("All  empty");
		return true;
	}
}

/// <summary>
/// Serializable so each round's slot index list can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class ActiveSlotThisRound
{
	public List<int> Slot = new List<int>();
}
