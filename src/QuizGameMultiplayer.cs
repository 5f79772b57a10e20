using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Drives a turn-based quiz: questions are shown in a shuffled order, answers are shuffled per
/// question, and turns rotate through the teams created by CreateThePlayers.
/// </summary>
public class QuizGameMultiplayer : MonoBehaviour, ICreatePlayers {

	//This Script's main function is to receive a set of questions, 2/3/4 potential answers and a correct answer, all in string format and playing them one by one, asking the players for an answer to each
	//Once the teams are received, the arrays that contain the questions are processed, creating an inner array for each of them, with answers pre arranged as candidate answers.

	//OPERATION
	//The first question is called, chosen randomly from a pre set list gathered by the GenerateRandomList. Said sentence and the correspondent answers are displayed.
	//If the wrong answer is chosen, the clock Bar activates on the selected option in red, then the next question comes.
	//Should the correct answer be picked, players gain a point and the clock Bar switches to green.

	public string[] questions;
	/// <summary>
	/// questions, sentences, answer1..answer4, Image1 and correctIndex are parallel arrays indexed
	/// by question, so they must stay aligned and each needs at least questions.Length entries
	/// where it is used.
	/// </summary>
	public string[] sentences;
	public string[] answer1;
	public string[] answer2;
	public string[] answer3;
	public string[] answer4;
	public Sprite[] Image1;
	/// <summary>
	/// Built in Awake; each inner array holds numberOfAnswers entries in inspector order, which is
	/// the order correctIndex refers to.
	/// </summary>
	public string[][] AllQuestionAnswers;
	/// <summary>
	/// Holds the unshuffled position (0 for answer1, 1 for answer2 and so on) of the right answer
	/// for each question.
	/// </summary>
	public int[] correctIndex;

	[Header("Quiz Components")]
	public TMP_Text theQuestion;
	public TMP_Text theSentence;
	public Image imageHolder;
	public TMP_Text[] AnswerText;
	public GameObject QuizComponents;
	public TMP_Text QuestionIndicator;
	public GameObject celebrationCanvas;
	public VisuallyIncreaseTextCounter[] scoreCounter;
	public Image activePlayerAvatar;
	public Sprite[] InGameOfAvatars;

	private AudioSource audioSource;
	public AudioClip correct;
	public AudioClip wrong;
	public AudioClip selectedSound;

	private int numberOfPlayers;
	public GameObject[] playerCards;
	public Transform TeamLabels;
	[HideInInspector]
	public bool skipIntro;

	private WaitForSeconds TimeBetweenQuestionDelay;
	public GameObject delayBar;
	private DelayBar delayBarScript;
	public Color[] AvatarColors;
	public TMP_Text teamName;
	public int[] winners;
	private string victoryText;

	public List<int> randomIndexListOfSentences = new List<int>();
	public List<int> randomAnswerSequence = new List<int>();
	/// <summary>
	/// Starts at -1 so that the first NextTurn_coroutine moves it to team 0.
	/// </summary>
	private int activePlayer = -1;
	[SerializeField]
	private int roundCounter = -1;
	private WaitForSeconds oneSec = new WaitForSeconds(1f);
	public int numberOfAnswers = 3;
	/// <summary>
	/// Seconds for both the cached delay and the delay bar countdown; it is read in Awake, so
	/// changes made later only reach the bar.
	/// </summary>
	public int TimeBetweenQuestions = 10;
	private Color myGreen = new Color(0f, 0.4f, 0.2f, 1f);

	public void Awake()
    {
		// The bar's own script is cached once because PlaceTimer and the answer coroutine read it
		// on every answer.
		delayBarScript = delayBar.GetComponent<DelayBar>();
		TimeBetweenQuestionDelay = new WaitForSeconds(TimeBetweenQuestions);
		audioSource = GetComponent<AudioSource>();
		//Check how many answers are provided in the inspector, if there is an array that has null or zero lenght, reduce the answer count accordingly. This allows the game to be automatically configured to host true/false answers which need 2 potential answers, insead of the standard 4
		if(this.answer4.Length == 0 || this.answer4 == null)
        {
			numberOfAnswers = 3;
        }
		if(this.answer3.Length == 0 || this.answer3 == null)
        {
			numberOfAnswers = 2;
        }
		//Start filling a 2D array with all of the questions and all of the answers, such that the first dimension is the question and the second the answer.
		AllQuestionAnswers = new string[questions.Length][];
		//With the 1D array fully fleshed out, the game can now receive the answers from the 2D array such that we have [questionA][answer_1,answer_2,answer_3,answer_4], [questionB][answer_1,answer_2,answer_3,answer_4], [questionC][answer_1,answer_2,answer_3,answer_4]...
		for (int a = 0; a < questions.Length; a++)
		{
			// The inner length follows numberOfAnswers, so with 3 answers an index of 3 never
			// appears in randomAnswerSequence.
			AllQuestionAnswers[a] = new string[numberOfAnswers];
			AllQuestionAnswers[a][0] = answer1[a];
			AllQuestionAnswers[a][1] = answer2[a];
			if(numberOfAnswers >= 3)
            {
				AllQuestionAnswers[a][2] = answer3[a];
			}
			if(numberOfAnswers == 4)
			{
				AllQuestionAnswers[a][3] = answer4[a];
			}
		}
	}

	//This is a small function that plays the click sound effect.
	public void PlaySelectedSound()
	{
		//Plays the "click" sound effect.
		audioSource.clip = selectedSound;
		audioSource.Play();
	}

	#region Separation of concerns, new logic to solve the problem of starting the game too early.
	//The game used to start the moment the start button was pressed by the player, however we have understood that the delay between events is not only more manageable to set up,
	//but also handles the need for more efficient code when programming other/new apps using the same game managing scripts.
	//In the previous iteration, the code used sequential coroutines to generate the first event of the game, which would play only if the gameplay value had been enabled by the start button
	//Which in my opinion is cumbersome for something that ideally should have been seen as always running in the background once the game has received some initial data.
	//The current state divides the game starting mechanism from the start button. By extracting the event into a coroutine, we can still perform the delay,
	//while leaving the right to pick the questions to be called from a list, right after all of the starting variables have been confirmed.
	#endregion
	public void StartGamePressed()
	{
		// Pulls the delay bar back under the quiz panel, since PlaceTimer moved it under the last
		// chosen answer.
		delayBar.transform.SetParent(QuizComponents.transform);
		
		//Starts a new instance of the coroutine to generate the first event/question. 
		StartCoroutine(StartGame_coroutine());

		// Resetting to -1 lets a restarted game replay the shuffled list from the start, because
		// the coroutine only reads it a frame later.
		roundCounter = -1;

		for (int i = 0; i < numberOfPlayers; i++)
		{
			scoreCounter[i].Reset();
		}

	}

	//One Frame is left to account for a second execution tick during the LeanTween animations
	//Folowed by that, the first event can be picked
	public IEnumerator StartGame_coroutine() {

		yield return null;

		QuizComponents.SetActive(true);

		// Shuffles every question index once, so each question is asked at most once in a game.
		randomIndexListOfSentences = MyGameUtilities.GenerateRandomList(0, questions.Length, questions.Length);

		// The first turn goes through the same path as every later turn, including the team
		// announcement.
		StartCoroutine(NextTurn_coroutine());
	}

	//Initially the quiz uses to pick up sentences starting at sentence [0], however with the creation of the random list generator, this option is no longer valid, since sentence[0] could be any one from the list of questions.
	//The function was remodelled to obtain a random number from the random list, and use said digit to grab a question and a set of answers from the arrays it holds.
	//Before switching on the visibility of everything on the screen, the arrays need to be full of elements such that there is no missing variable that may cause multiple crashes of the game. 
	void PickASentence()
	{
		QuizComponents.SetActive(true);
		//Allows for multiple turns and cycling questions while ensuring they are not repeated.
		roundCounter++;
		// Shown 1-based: roundCounter 0 displays "1".
		QuestionIndicator.text = (roundCounter+1).ToString();
		//New set of instructions to pick up the sentences from the list, using the same random generated number for both sequences allows them to stay aligned without selecting the same number
		theQuestion.text = questions[randomIndexListOfSentences[roundCounter]];
		theSentence.text = sentences[randomIndexListOfSentences[roundCounter]];
		//If the amount of answers is less than 4, then the game will generate a random sequence of candidate answers, barring the array from having blank spaces which are marked between an array of elements and the first marker of null, in the list space that follows.
		randomAnswerSequence = MyGameUtilities.GenerateRandomList(0, numberOfAnswers, numberOfAnswers);
		for (int i = 0; i < numberOfAnswers; i++)
		{
			// randomAnswerSequence[i] is the unshuffled slot shown in button i;
			// AnswerGiven_coroutine compares that slot to correctIndex.
			AnswerText[i].text = AllQuestionAnswers[randomIndexListOfSentences[roundCounter]][randomAnswerSequence[i]];
		}
		
		//Some of the questions do not have a photo, this clause is to make sure that the back of the card does not carry an image.
		if (Image1.Length>0)
		{
			// A missing sprite for a question hides the image instead of keeping the one from the
			// previous question.
			if (Image1[randomIndexListOfSentences[roundCounter]])
			{
				//*Since the original image sprite is sometimes bigger than the sprite framework in the background,
				//*We set the preserveAspect property so that the illustrations wont become stretched.
				imageHolder.sprite = Image1[randomIndexListOfSentences[roundCounter]]; //Assign Image
				imageHolder.preserveAspect = true;
				if (!imageHolder.gameObject.activeInHierarchy)
				{
					imageHolder.gameObject.SetActive(true);
				}
			}
			else
			{
				imageHolder.gameObject.SetActive(false);
			}
		}
		else
		{
			imageHolder.gameObject.SetActive(false);
		}

		//A tiny animation is called to pop the answers one by one, giving a small indication that the question has been changed and is now expecting an input
		LeanTween.scaleX(theQuestion.gameObject, 1.2f, 0.6f).setEasePunch();
		LeanTween.scaleX(theSentence.gameObject, 1.2f, 0.6f).setEasePunch();

		//Reset the delay timer bar once the answer has been handled and a new question is called on screen. 
		delayBar.transform.SetParent(QuizComponents.transform);

		//Allow for the players to provide their answers
		for (int i = 0; i < AnswerText.Length; i++)
		{
			// Re-enables answer input that AnswerGiven_coroutine turned off after the previous
			// answer.
			AnswerText[i].transform.parent.parent.GetComponent<NonDrawingGraphic>().raycastTarget = true;
		}
	}//End of PickASentence

	//This function will receive the integer with when the player presses on the answer panel on one of the four channels (which are located on top of the panel, and extend its raycast to include the rest of the space)
	//There are two branches, if the answer selected matches the correct answer on the 2D array, modiffier tools attached to that answer button are activated and the score is issued to the player.
	//If the answer is wrong then the modifier effect is deactivated and the correct answer is indicated by swapping its colouring.
	public void AnswerGiven(int index)
    {
		// Only one answer coroutine runs at a time, so a second tap cannot score twice or start
		// two turns.
		if (AnswerGivenCoroutine != null)
		{
			StopCoroutine(AnswerGivenCoroutine);
		}
		AnswerGivenCoroutine = AnswerGiven_coroutine(index);
		StartCoroutine(AnswerGivenCoroutine);
	}

	//This variable will stop the AnswerGiven coroutine if it is already running, thus saving game performance and stopping its parallel instances from competing against each other.
	System.Collections.IEnumerator AnswerGivenCoroutine;

	IEnumerator AnswerGiven_coroutine(int index)
    {
		//This coroutine only ends when the delay bar comes to the end, and the local variable "timeDelayComplete" receives a true boolean value.
		//Once the player has selected an answer, the options shouldn't allow to take further input from the mouse, with that in mind, the raycast is disabled to avoid running the script multiple times.
		for (int i = 0; i < AnswerText.Length; i++)
		{
			AnswerText[i].transform.parent.parent.GetComponent<NonDrawingGraphic>().raycastTarget = false;
		}

		// index is the button pressed, mapped back through the shuffle to its unshuffled slot. For
		// example, if button 0 shows slot 2 and correctIndex is 2, the answer counts.
		if (correctIndex[randomIndexListOfSentences[roundCounter]] == randomAnswerSequence[index])
		{
			//Green timer placed over the chosen correct answer
			PlaceTimer(true, index);
			audioSource.PlayOneShot(correct);
			// A correct answer is worth 10 points, which is why the solo ratings step by 10.
			scoreCounter[activePlayer].AddToCounter(10);
		}
		else
		{
			//Red timer placed over the chosen wrong answer
			audioSource.PlayOneShot(wrong);
			PlaceTimer(false, index);
		}

		//The coroutine only ends when the delay bar comes to the end, and the local variable "timeDelayComplete" receives a true boolean value.
		while (delayBarScript.timeDelayComplete == false)
		{
			// Waits for the delay bar that PlaceTimer started to finish before the turn moves on.
			yield return null;
		}

		//Time needed to allow for the players to see which one was the correct answer. a question counter has been implemented to stop the counter from repeating the same question
		if (roundCounter == (questions.Length - 1))
		{
			//If the questions have been exhausted the game moves into its victory condition.
			yield return new WaitForSeconds(1.2f);
			// Every question has been asked once, so the game ends rather than running past the
			// shuffled list.
			EndGame(true);
		}
		else
		{
			// Runs outside this coroutine, so a later AnswerGiven stopping this one does not cut
			// the next turn short.
			StartCoroutine(NextTurn_coroutine());
		}

	}

	//Picks up a question randomly among the q&a available and activates as many clocks as there are players
	#region Update to multiple turns
	IEnumerator NextTurn_coroutine()
    {
		if (activePlayer >= 0)//Once the first round has pass, use the player's index to turn the TMP object back to its original form
        {
			// Removes the underline that AnnounceNextPlayer_coroutine added for the team that just
			// played.
			TeamLabels.GetChild(activePlayer).GetComponent<TMP_Text>().fontStyle = FontStyles.Normal;
		}

		QuizComponents.SetActive(false);

		activePlayer++;
		// Wraps the turn around the teams: with 3 teams the order is 0, 1, 2, 0...
		if (activePlayer == numberOfPlayers)
        {
			activePlayer = 0;
		}

		yield return new WaitForSeconds(0.8f);

		// The announcement plays only with more than one team, and the 1 second wait here matches
		// its on-screen time.
		if (numberOfPlayers > 1)
        {
			StartCoroutine(AnnounceNextPlayer_coroutine());
			yield return new WaitForSeconds(1);
		}

		PickASentence();
	}

	//This coroutine makes the announcement that allows the next team to prepare before proceeding with the question of the next turn.
	IEnumerator AnnounceNextPlayer_coroutine()
    {
		// TeamLabels children must follow the same order as InGameOfAvatars and AvatarColors.
		TeamLabels.GetChild(activePlayer).GetComponent<TMP_Text>().fontStyle = FontStyles.Underline;
		
		activePlayerAvatar.sprite = InGameOfAvatars[activePlayer];
		
		activePlayerAvatar.transform.parent.gameObject.SetActive(true);
		
		activePlayerAvatar.transform.parent.GetComponent<Image>().color = AvatarColors[activePlayer];
		
		LeanTween.scale(activePlayerAvatar.transform.parent.gameObject, Vector3.one * 1.5f, 0.8f).setEaseOutCirc();

		teamName.text = "Team " + InGameOfAvatars[activePlayer].name;
		teamName.color = AvatarColors[activePlayer];
		teamName.gameObject.SetActive(true);

		yield return new WaitForSeconds(1);

		teamName.gameObject.SetActive(false);
		LeanTween.scale(activePlayerAvatar.transform.parent.gameObject, Vector3.one * 0.5f, 0.8f).setEaseInCirc();

		yield return null;
	}

	void PlaceTimer(bool isCorrect, int index)
    {
		//Takes a timer and places it over the answer panel of the chosen answer, one was selected, we get the answer panel chosen placed on top of the scene and a timer is placed on top of the answer.
		//Depending of the answer's validity, via Boolean variable supplied to the function either the timer turns green to indicate it was right, or a normal red bar turns up to indicate the players was wrong and has no chance left.
		delayBar.transform.SetParent(AnswerText[index].transform.parent.parent);
		// Drawing first puts the bar behind the button's text.
		delayBar.transform.SetAsFirstSibling(); //This contains the bar within the confines of the pressed button
		// Size and position are copied from the answer's frame, so the bar covers exactly the
		// pressed option.
		delayBar.transform.GetComponent<RectTransform>().sizeDelta = AnswerText[index].transform.parent.GetComponent<RectTransform>().sizeDelta;
		delayBar.transform.GetComponent<RectTransform>().anchoredPosition = AnswerText[index].transform.parent.GetComponent<RectTransform>().anchoredPosition;

		if (isCorrect)
		{
			//Tints the timer green if it the correct one
			delayBarScript.myImage.color = myGreen;
		}
		else
		{
			//Otherwise it kepps the timer bar with it's intended red look and not much else
			delayBarScript.myImage.color = Color.red;
		}

		delayBarScript.CountDown(TimeBetweenQuestions);
	}
    #endregion

	//The function revolving around the end of the game will decide the winner baed on the amount of players, congratulating accordingly. 
	public void EndGame(bool isvictory)
	{
		QuizComponents.SetActive(false);
		activePlayerAvatar.transform.parent.gameObject.SetActive(false);

		// Default text for solo play; GenerateSoloPlayText replaces it only when the score matches
		// one of its cases.
		victoryText = "Congratulations team " + InGameOfAvatars[0].name;

		if(numberOfPlayers> 1)
        {
			PopulateWinnerList();

			// With four tied teams, none of these cases matches, so the text stays at the default.
			switch(winners.Length)
            {
				case 1:
					victoryText = "Team " + InGameOfAvatars[winners[0]].name + " wins!";
					break;

				case 2:
					victoryText = "It's a tie! Well done teams " + InGameOfAvatars[winners[0]].name + " and " + InGameOfAvatars[winners[1]].name + ".";
					break;

				case 3:
					victoryText = "It's a triple tie! Well done teams " + Environment.NewLine + InGameOfAvatars[winners[0]].name + ", " + InGameOfAvatars[winners[1]].name + " and " + InGameOfAvatars[winners[2]].name + "!";
					break;
			}
        }
		else
        {
			GenerateSoloPlayText();
		}

		// In solo play this needs winners to be set already, since PopulateWinnerList runs only
		// with more than one team.
		Sprite[] winnerDisplayViewArray = new Sprite[winners.Length];
		for (int i = 0; i < winnerDisplayViewArray.Length; i++)
		{
			winnerDisplayViewArray[i] = InGameOfAvatars[winners[i]];
		}

		celebrationCanvas.SetActive(true);
		celebrationCanvas.GetComponentInChildren<TMP_Text>().text = victoryText;

	}

	void GenerateSoloPlayText()
	{
		// Exact values only: a score that is not a multiple of 10 from 0 to 120 keeps the default
		// text.
		int score = scoreCounter[0].currentValue;
		//The message depends on specific scores rather than calculations.
		switch (score)
		{
			case 0:
			case 10:
			case 20:
			case 30:
				victoryText = "Oh dear! Have another go.";
				break;
			case 40:
			case 50:
			case 60:
			case 70:
				victoryText = "I'm sure you can do better. Try again.";
				break;
			case 80:
			case 90:
			case 100:
			case 110:
				victoryText = "Great work! Well done!";
				break;
			case 120:
				victoryText = "The perfect score! Amazing!";
				break;
		}
	}

	void PopulateWinnerList()
    {
		//Number of winners
		int maxValue = 0;
		int winnerCount = 0;
		//Finding the max value and how many winners it has in an array

		for(int i = 0; i < InGameOfAvatars.Length; i++)
        {
			// This loop runs over InGameOfAvatars.Length while the second one runs over
			// numberOfPlayers; GeneratePlayers makes the two equal.
			if(maxValue < scoreCounter[i].currentValue)
            {
				maxValue = scoreCounter[i].currentValue;
				// A new highest score resets the count, and equal scores add to it. For scores 20,
				// 30 and 30, maxValue is 30 and winnerCount is 2.
				winnerCount = 1;
            }
            else
            {
				if(maxValue == scoreCounter[i].currentValue)
                {
					winnerCount++;
                }
            }
        }

		winners = new int[winnerCount];

		int winnerSlot = 0;

		for (int i = 0; i < numberOfPlayers; i++)
        {
			if(scoreCounter[i].currentValue == maxValue)
            {
				winners[winnerSlot] = i;
				winnerSlot++;
			}
        }

	}

	//Hopefully an easier and cleaner way to pass the variables: This will offload the play selection to delegate methods between respective classes. 
	public void CreateThePlayers(List<Sprite> TeamAvatars)
    {
		// numberOfPlayers is set from this array in GeneratePlayers before the game starts.
		InGameOfAvatars = TeamAvatars.ToArray();
		StartCoroutine(GeneratePlayers());
    }

	public IEnumerator GeneratePlayers()
	{
		for (int i = 0; i < InGameOfAvatars.Length; i++) 
		{
			//Set the team labels for each avatar and activate them
			TeamLabels.GetChild(i).GetComponent<TMP_Text>().text = "Team " + InGameOfAvatars[i].name + " :";
			TeamLabels.GetChild(i).gameObject.SetActive(true);
		}

		numberOfPlayers = InGameOfAvatars.Length;
		
		//Wait one frame to let the inner deeds of the available choices to take place
		yield return null;

		// The game starts only after the labels exist and numberOfPlayers is set.
		StartGamePressed();
	}

	#region Unused/Unimplemented Interface methods on GameNamager (used only for MeadowMaze) // Unimplemented
	public void ReceiveDiceOrCoinResult(int value)
	{
	}

	public void ChangeInNumberOfPossibleAnswers(int possibleAnswers)
	{
	}

	public void SetTimeLimit(int timeLimit)
	{
	}
	#endregion
}
