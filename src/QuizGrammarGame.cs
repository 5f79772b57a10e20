/*
 * Runs a multiple-choice quiz read from quizTextFile. StartGamePressed parses the file into
 * question and answer arrays, resets lives, round and score, and starts play. PickASentence shows
 * the next question from randomIndexListOfSentences, with its answers placed on the buttons in the
 * order of randomAnswerSequence. AnswerGiven checks the clicked button and lays the DelayBar over
 * it as a countdown. Once the bar completes, play moves on or EndGame runs. The game is won when
 * every question has been answered correctly and lost on the third wrong answer.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class QuizGrammarGame : MonoBehaviour, IGrammarGame
{
    public string[] questions, sentences, answer1, answer2, answer3, answer4;
    public Sprite[] Image1;

    public string[][] AllQuestionAnswers;

    public int[] correctIndex;



    [Header("Quiz Components")]
    public TMP_Text theQuestion, theSentence;
    public Image imageHolder;
    public TMP_Text[] AnswerText;
    public GameObject QuizComponents;
    public TMP_Text QuestionIndicator;

    public Transform lifeImagesContainer;

    public Canvas celebrationCanvas;
    public VisuallyIncreaseTextCounter scoreCounter;
    public DK_MoveSwarmOnCurve dropCoins;



    public AudioClip selectedSound;

    public GameObject StartingUIComponents;
    public TMP_Text endGameMessage;

    /// <summary>
    /// cash is indexed by roundCounter, capped at the last entry.
    /// </summary>
    int[] cash = new int[] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, };

    /// <summary>
    /// Indices of the questions not yet answered correctly, in play order; each correct answer
    /// removes its entry.
    /// </summary>
    public List<int> randomIndexListOfSentences = new List<int>();
    /// <summary>
    /// Maps each answer button to the position of the answer it shows; for example, [2, 0, 1] puts
    /// the third answer on the first button.
    /// </summary>
    public List<int> randomAnswerSequence = new List<int>();
    int roundCounter;
    /// <summary>
    /// Position in randomIndexListOfSentences of the question on screen; it is -1 before the first
    /// pick.
    /// </summary>
    public int wordStep = -1;
    /// <summary>
    /// Lives left. One life image is hidden for each of the first two wrong answers, and the third
    /// wrong answer ends the game.
    /// </summary>
    int lifeCounter = 3;

    [HideInInspector] public bool skipIntro;

    IEnumerator AnswerGivenCoroutine;


    WaitForSeconds oneSec = new WaitForSeconds(1);

    public int numberOfAnswers = 4, TimeBetweenQuestions = 10;

    Color myGreen = new Color(0f, 0.4f, 0.2f, 1f);

    [Header("Data")]
    public TextAsset quizTextFile;

    /// <summary>
    /// Reads non-blank lines in pairs: a question, then an answer line such as "$go$went$gone_1".
    /// Answers follow each '$', and text before the first '$' is skipped. The number after '_' is
    /// the 0-based position of the correct answer, here "went".
    /// </summary>
    void LoadQuestionsFromText()
    {
        string[] lines = quizTextFile.text.Split(new[] { '\n' }, System.StringSplitOptions.None);

        // Create a list to store trimmed lines
        List<string> trimmedLines = new List<string>();

        // Trim each line and add to the list
        foreach (string line in lines)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                trimmedLines.Add(line.Trim());
            }
        }

        // An odd final line is dropped by the integer division, and the loop below skips it.
        int numberOfLines = trimmedLines.Count / 2;
        questions = new string[numberOfLines];
        answer1 = new string[numberOfLines];
        answer2 = new string[numberOfLines];
        answer3 = new string[numberOfLines];
        answer4 = new string[numberOfLines];
        correctIndex = new int[numberOfLines];
        sentences = new string[numberOfLines];

        int index = 0;
        for (int i = 0; i + 1 < trimmedLines.Count; i += 2)
        {
            string questionLine = trimmedLines[i];

            questions[index] = questionLine;

            string answerLine = trimmedLines[i + 1];

            // Split the line by underscore
            string[] parts = answerLine.Split('_');

            // A line without '_' is logged and skipped without advancing index, so the next pair
            // overwrites this slot and the last slot stays empty.
            if (parts.Length < 2)
            {
                Debug.LogError("Parsing error: " + answerLine);
                continue;
            }

            string answersPart = parts[0];
            // A number that fails to parse leaves 0, which marks the first answer as correct.
            int.TryParse(parts[1], out correctIndex[index]);

            string[] answersArray = answersPart.Split(new[] { '$' }, System.StringSplitOptions.None);

            // Create a list to store trimmed answer strings
            List<string> trimmedAnswersArray = new List<string>();

            // Trim each answer and add to the list, skipping the first empty item
            for (int j = 1; j < answersArray.Length; j++)
            {
                if (!string.IsNullOrWhiteSpace(answersArray[j]))
                {
                    trimmedAnswersArray.Add(answersArray[j].Trim());
                }
            }

            if (trimmedAnswersArray.Count > 0) answer1[index] = trimmedAnswersArray[0];
            if (trimmedAnswersArray.Count > 1) answer2[index] = trimmedAnswersArray[1];
            if (trimmedAnswersArray.Count > 2) answer3[index] = trimmedAnswersArray[2];
            if (trimmedAnswersArray.Count > 3) answer4[index] = trimmedAnswersArray[3];

            index++;
        }

        // The answer count drops when no question supplies a fourth (or third) answer.
        numberOfAnswers = 4;
        if(answer4 == null || System.Array.TrueForAll(answer4, a => string.IsNullOrEmpty(a)))
        {
            numberOfAnswers = 3;
        }

        if(answer3 == null || System.Array.TrueForAll(answer3, a => string.IsNullOrEmpty(a)))
        {
            numberOfAnswers = 2;
        }
        // We don't assign images here because images are assigned in the inspector
        AllQuestionAnswers = new string[questions.Length][];
        // Each row has numberOfAnswers entries. A question lacking an answer that other questions
        // have gets null in that slot.
        for (int i = 0; i < questions.Length; i++)
        {

            AllQuestionAnswers[i] = new string[numberOfAnswers];
            AllQuestionAnswers[i][0] = answer1[i];
            AllQuestionAnswers[i][1] = answer2[i];
            if (numberOfAnswers >= 3)
            {
                AllQuestionAnswers[i][2] = answer3[i];
            }
            if (numberOfAnswers == 4)
            {
                AllQuestionAnswers[i][3] = answer4[i];
            }
        }
    }
    public void Awake()
    {
        delayBarScript = delayBar.GetComponent<DelayBar>();

        TimeBetweenQuestionDelay = new WaitForSeconds(TimeBetweenQuestions);

    }

    public void PlaySelectedSound()
    {
        SoundManager_static.PlaySpecificSound(selectedSound);
    }

    public void IntroTogglePressed()
    {
        skipIntro = !skipIntro;
    }

    public void StartGamePressed()
    {
        LoadQuestionsFromText();

        print("vagg");
        delayBar.transform.SetParent(QuizComponents.transform);

        StartingUIComponents.SetActive(false);

        // The coroutine yields one frame first, so the resets below run before the first question
        // is picked.
        StartCoroutine(StartGame_coroutine());
        endGameMessage.gameObject.SetActive(false);
        endGameMessage.text = string.Empty;
        for (int i = 0; i < 3; i++)
            lifeImagesContainer.GetChild(i).gameObject.SetActive(true);

        lifeCounter = 3;
        roundCounter = 0;
        scoreCounter.Reset();
        celebrationCanvas.enabled = false;

    }


    public IEnumerator StartGame_coroutine()
    {
        yield return null;
        QuizComponents.SetActive(true);

        randomIndexListOfSentences = MyGameUtilities.GenerateRandomList(0, questions.Length, questions.Length);

        // Starting at -1 makes PickASentence's first increment land on index 0.
        wordStep = -1;

        PickASentence();

    }

    void PickASentence()
    {
        wordStep++;
        // The indicator shows correct answers so far plus one, not the number of questions asked.
        QuestionIndicator.text = (roundCounter + 1).ToString();

        // pick a random index
        if (wordStep >= randomIndexListOfSentences.Count)
        {
            // reset round
            wordStep = 0;
            // Past the end of the list, play wraps to the start of a reshuffled list of the
            // questions still unanswered, so wrongly answered ones come back.
            randomIndexListOfSentences = MyGameUtilities.RandomizeExistingList(randomIndexListOfSentences);
        }
        theQuestion.text = questions[randomIndexListOfSentences[wordStep]];
        theSentence.text = sentences[randomIndexListOfSentences[wordStep]];

        randomAnswerSequence = MyGameUtilities.GenerateRandomList(0, numberOfAnswers, numberOfAnswers);

        for (int i = 0; i < numberOfAnswers; i++)
        {
            print(i);
            print(numberOfAnswers);
            // Button i shows the answer at position randomAnswerSequence[i], and
            // AnswerGiven_coroutine maps a click back through the same list.
            AnswerText[i].text = AllQuestionAnswers[randomIndexListOfSentences[wordStep]][randomAnswerSequence[i]];
        }

        // An image is shown only when Image1 has entries and this question's entry is set. A
        // non-empty Image1 must be at least as long as questions.
        if (Image1.Length != 0)
        {
            if (Image1[randomIndexListOfSentences[wordStep]])
            {
                imageHolder.sprite = Image1[randomIndexListOfSentences[wordStep]];

                if (!imageHolder.gameObject.activeInHierarchy)
                    imageHolder.gameObject.SetActive(true);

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

        LeanTween.scaleX(theQuestion.gameObject, 1.2f, 0.6f).setEasePunch();
        LeanTween.scaleX(theSentence.gameObject, 1.2f, 0.6f).setEasePunch();

        delayBar.transform.SetParent(QuizComponents.transform);


        // Buttons past numberOfAnswers are hidden, and the shown buttons take clicks again after
        // AnswerGiven_coroutine disabled them.
        for (int i = 0; i < AnswerText.Length; i++)
        {
            AnswerText[i].transform.parent.parent.gameObject.SetActive(i < numberOfAnswers);
            AnswerText[i].transform.parent.parent.GetComponent<NonDrawingGraphic>().raycastTarget = true;
        }
    }

    public void AnswerGiven(int index)
    {
        // if the player answers don't let their cursor be active
        if (AnswerGivenCoroutine is not null) StopCoroutine(AnswerGivenCoroutine);

        AnswerGivenCoroutine = AnswerGiven_coroutine(index);
        StartCoroutine(AnswerGivenCoroutine);
    }

    IEnumerator AnswerGiven_coroutine(int index)
    {
        // Clicks stay off on every button until the next PickASentence, so only one answer is
        // handled per question.
        for (int i = 0; i < AnswerText.Length; i++)
        {
            AnswerText[i].transform.parent.parent.GetComponent<NonDrawingGraphic>().raycastTarget = false;
        }

        // correctIndex holds a position in the unshuffled answer list, so it is compared with the
        // position behind the clicked button.
        if (correctIndex[randomIndexListOfSentences[wordStep]] == randomAnswerSequence[index])
        {
            PlaceTimer(isCorrect: true, index);

            // update score
            roundCounter++;
            // The question is removed so it is not asked again. Because each correct answer
            // removes one question, roundCounter equals questions.Length once all have been
            // answered.
            randomIndexListOfSentences.RemoveAt(wordStep);
            // The score follows the cash table: 3 correct answers show 300, and 13 or more show
            // 1300.
            scoreCounter.CounterRequestSetTo(cash[Mathf.Min(roundCounter, cash.Length - 1)]);
            // Stepping back makes PickASentence's increment land on the entry that moved into the
            // removed slot. For example, removing index 2 of [4, 1, 7, 3] leaves [4, 1, 3], and
            // the next question is 3.
            wordStep--;
            SoundManager_static.PlayExerciseResult(result: true);

            // The wait ends when the bar finishes counting down or when the player clicks it.
            while (delayBarScript.timeDelayComplete == false)
            {
                yield return null;
            }

            // run out of questions, win
            if (roundCounter == questions.Length)
                EndGame(true);
            // pick a sentence
            else PickASentence();

        }

        else
        {
            // A wrong answer keeps the question in the list, and wordStep simply moves past it.
            PlaceTimer(isCorrect: false, index);

            // play bad sound
            lifeCounter--;
            SoundManager_static.PlayExerciseResult(result: false);

            // loose a life
            if (lifeCounter > 0)
            {
                LoseALife();

                while (delayBarScript.timeDelayComplete == false)
                {
                    yield return null;
                }
                PickASentence();
            }
            // or run out of lives, loose 
            else
            {
                while (delayBarScript.timeDelayComplete == false)
                {
                    yield return null;
                }

                EndGame(false);
            }
        }
    }

    /// <summary>
    /// The delay bar moves under the clicked button's container as its first sibling, so it is
    /// drawn behind the button's other graphics. The size and position of the text's parent are
    /// copied onto it.
    /// </summary>
    void PlaceTimer(bool isCorrect, int index)
    {
        // delay bar go back 
        delayBar.transform.SetParent(AnswerText[index].transform.parent.parent);
        delayBar.transform.SetAsFirstSibling();

        (delayBar.transform as RectTransform).sizeDelta = (AnswerText[index].transform.parent as RectTransform).sizeDelta;
        (delayBar.transform as RectTransform).anchoredPosition = (AnswerText[index].transform.parent as RectTransform).anchoredPosition;

        // color the bar correctly

        if (isCorrect)
        {
            delayBarScript.myImage.color = myGreen;
        }
        else
        {
            delayBarScript.myImage.color = Color.red;
        }

        // The wait before the next question lasts TimeBetweenQuestions seconds unless the player
        // clicks the bar.
        delayBarScript.CountDown(TimeBetweenQuestions);
    }

    void LoseALife()
    {
        // lifeCounter is already decremented here: at 2 this hides image 0, and at 1 it hides
        // image 1.
        lifeImagesContainer.GetChild(2 - lifeCounter).gameObject.SetActive(false);
    }


    DelayBar delayBarScript;
    public GameObject delayBar;
    public void EndGame(bool isvictory)
    {
        QuizComponents.SetActive(false);

        endGameMessage.gameObject.SetActive(true);
        if (isvictory)
            endGameMessage.text = "Amazing! You won " + cash[Mathf.Min(roundCounter, cash.Length - 1)].ToString() + " coins!";
        else
            endGameMessage.text = "You gathered " + cash[Mathf.Min(roundCounter, cash.Length - 1)].ToString() + " coins, better luck next time.";

        celebrationCanvas.enabled = true;
        // This gives 4 coins per correct answer; for example, five correct answers give 32 * 5 / 8
        // = 20 coins.
        dropCoins.DropCoins(32 * roundCounter / 8);

        StartingUIComponents.SetActive(true);
    }



    public bool ObjectHit(GameObject myObject)
    {
        // Always false for this game.
        return false;
    }


    WaitForSeconds TimeBetweenQuestionDelay;


    public void OnDisable()
    {
        celebrationCanvas.enabled = false;

        endGameMessage.gameObject.SetActive(false);
    }
}
