/*
 * Runs the rounds of the game: it collects teams, announces them, takes a category pick, draws a
 * random phrase from that category's text, and then cycles turns of spinning, letter picks and
 * phrase guesses. Control passes between this class, the wheel (unlocked through UnlockWheel, with
 * results arriving in ReceiveSpinResult) and the UI (which calls PlayerSelectedConstant,
 * PlayerSelectedVowel, PlayerGuessesTheSentence and EndTheRound). Shared state is the upper-cased
 * phrase, the last wheelValue, CurrentPlayerIndex and PlayerPoint, which is indexed by player. Two
 * camera coroutines switch between a board view and a wheel view, and each ends by handing control
 * onward: the wheel view unlocks the wheel, and the board view shows the player options.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Unstable.Models;
using TMPro;
using System;
using UnityEngine.SceneManagement;

namespace Games.WheelOfFortune
{
    public class Game_WheelOfFortune_Mananger : MonoBehaviour, ICreatePlayers
    {

        public Game_WheelOfFortune_Board boardController;
        public Game_WheelOfFortune_UI uiController;
        public Game_WheelOfFortune_Wheel wheelController;
        public Transform CameraTransform;
        public TextAsset[] categoryList;
        /// <summary>
        /// Phrase of the current round; upper-cased in BeginRound so it matches the upper-case
        /// letters the UI sends.
        /// </summary>
        private string phrase;

        private int startingIndex;
        private string categoryName;

        /// <summary>
        /// Last spin result; -1 is the bankrupt result, which zeroes the score and changes what
        /// GoToNextPlayer does next.
        /// </summary>
        public int wheelValue;
        private int roundCounter;
        private const int MaxNumberOfRounds = 3;

        private AudioSource audioSource;
        /// <summary>
        /// Kept so ReceiveCategory can stop the announcement if a category is picked before it
        /// finishes.
        /// </summary>
        private IEnumerator AnnouncePlayersCoroutine;

        public AudioClip Welcome;
        public AudioClip And;
        public AudioClip LetsStart;
        public AudioClip SelectCategory;
        public AudioClip[] SpinTheWheel;
        public AudioClip[] Sorry;
        public AudioClip YourTurn;
        public AudioClip VictorySound;
        public Transform SpinMessage;
        public AudioClip[] Bankrupt;

        /// <summary>
        /// Fixed local camera pose for looking at the board, tweened to by
        /// CameraGoesToBoard_coroutine.
        /// </summary>
        private Vector3 BoardViewCameraPos = new Vector3(-192f, 11f, 6.2f);
        private Vector3 BoardViewCameraRot = new Vector3(4, -2f, 0);


        /// <summary>
        /// Fixed local camera pose for looking at the wheel, tweened to by
        /// CameraGoesToWheel_coroutine.
        /// </summary>
        private Vector3 WheelViewCameraPos = new Vector3(-195.74f, 28.73f, 86.92f);
        private Vector3 WheelViewCameraRot = new Vector3(49.778f, -15.47f, 0);

        private WaitForSeconds oneSec = new WaitForSeconds(1f);
        public void Awake()
        {
            SoundManager_static.StopMusic();
            audioSource = GetComponent<AudioSource>();
        }

        public int numberOfPlayers = 3;
        /// <summary>
        /// Starts at -1, so the first GoToNextPlayer moves to player 0.
        /// </summary>
        public int CurrentPlayerIndex = -1;
        public List<int> PlayerPoint = new List<int>();
        [SerializeField] private List<Sprite> teamSprite = new List<Sprite>();
        [SerializeField] private List<AudioClip> teamNames = new List<AudioClip>();

        public void SetPlayerPoints(int _newPoints)
        {
            // Adds rather than sets: callers pass a delta, e.g. -250 for a vowel or the negative
            // score for bankrupt.
            PlayerPoint[CurrentPlayerIndex] += _newPoints;
            uiController.UpdatePlayerScore(CurrentPlayerIndex, PlayerPoint[CurrentPlayerIndex]);
        }

        public int GetPlayerPoints()
        {
            return PlayerPoint[CurrentPlayerIndex];
        }

        public void RoundSetup()
        {
            uiController.ResetPanels();
        }

        public void ReceiveCategory(Transform _categoryButtonTransform)
        {
            if (AnnouncePlayersCoroutine != null)
            {
                StopCoroutine(AnnouncePlayersCoroutine);
                audioSource.Stop();

            }

            uiController.HideSelectCategoryPanel();

            // Greys out and disables the clicked category button so that category cannot be chosen
            // again in a later round.
            Image image = _categoryButtonTransform.GetComponent<Image>();
            if (image != null)
            {
                image.raycastTarget = false;
                image.color = new Color32(109, 109, 109, 255);
            }
            if (categoryList == null || categoryList.Length == 0)
            {
                Debug.LogError(" categoryList einai adeio.");
                return;
            }


            // The button's position among its siblings selects the TextAsset, so button order must
            // match categoryList order; ShowCategory labels the buttons in that same order.
            int index = _categoryButtonTransform.GetSiblingIndex();
            if (index < 0 || index >= categoryList.Length)
            {
                Debug.LogError("to index tis katigorias einai ektos orion: " + index);
                return;
            }


            if (categoryList[index] == null)
            {
                Debug.LogError("to TextAsset sto index " + index + " einai null.");
                return;
            }
            TextAsset selectedRecord = categoryList[index];
            print(selectedRecord.name);

            // tupwni to keimeno sto UI
            uiController.FillInCategoryLabel(selectedRecord.name);

            // diabazoume olokliro to keimeno kai to spame grammi grammi
            string[] lines = selectedRecord.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            if (lines.Length == 0)
            {
                Debug.LogError("to arxeio einai adio h den exei toi sosti morfthi.");
                return;
            }

            // pairnei ena tyxaio keimeno apo ti lista
            int randomIndex = UnityEngine.Random.Range(0, lines.Length);
            phrase = lines[randomIndex];
            Debug.Log("Selected phrase: " + phrase);



            BeginRound();
        }

        private void BeginRound()
        {
            print(phrase);
            print(startingIndex);
            // The board receives the phrase as read; only the manager's copy, used for counting
            // and comparing, is upper-cased afterwards.
            StartCoroutine(boardController.SetUpBoard_coroutine(phrase));

            phrase = phrase.ToUpper();

            // First round: wait 4 s (the board setup itself waits 2 s), then move from index -1 to
            // player 0. Later rounds have already set the player in EndTheRound and go straight to
            // the wheel.
            if (roundCounter == 0) { Invoke("GoToNextPlayer", 4); return; }

            StartCoroutine(CameraGoesToWheel_coroutine());
        }

        private void GoToNextPlayer()
        {
            CurrentPlayerIndex++;
            // Wraps around, e.g. with 3 players the index goes 2 → 3 → 0.
            if (CurrentPlayerIndex == numberOfPlayers)
                CurrentPlayerIndex = 0;

            uiController.ActivateTheNextPlayer(CurrentPlayerIndex);

            print(wheelValue);
            // After a bankrupt the wheel is unlocked directly, without the camera move and spin
            // prompt.
            if (wheelValue != -1)
                StartCoroutine(CameraGoesToWheel_coroutine());
            else
                wheelController.UnlockWheel();
        }

        private WaitForSeconds pointThree = new WaitForSeconds(0.3f);
        private IEnumerator CameraGoesToWheel_coroutine()
        {
            yield return null;
            yield return oneSec;
            // Both tweens last 2 s and are not awaited, so the coroutine continues while the
            // camera moves.
            LeanTween.moveLocal(CameraTransform.gameObject, WheelViewCameraPos, 2).setEaseOutCirc();
            LeanTween.rotateLocal(CameraTransform.gameObject, WheelViewCameraRot, 2).setEaseOutCirc();

            if (!SpinMessage.gameObject.activeInHierarchy)
            {
                SpinMessage.gameObject.SetActive(true);
                uiController.panelWheelValue.SetActive(false);
            }
            RectTransform spinRect = SpinMessage.GetComponent<RectTransform>();
            float startY = spinRect.anchoredPosition.y;
            float endY = -14f;

            // Set by the tween's completion callback; the loop below polls it each frame to wait
            // for the slide-in to finish.
            bool animationFinished = false;

            LeanTween.value(startY, endY, 0.5f)
                .setEase(LeanTweenType.easeInOutSine)
                .setOnUpdate((float val) =>
                {
                    Vector2 pos = spinRect.anchoredPosition;
                    pos.y = val;
                    spinRect.anchoredPosition = pos;
                })
                .setOnComplete(() =>
                {
                    animationFinished = true;
                    if (SpinMessage.transform.childCount > 0)
                    {
                        Transform firstChild = SpinMessage.transform.GetChild(0);
                        Vector2 pos = firstChild.GetComponent<RectTransform>().anchoredPosition;
                    }
                });

            while (!animationFinished) yield return null;

            yield return oneSec;

            while (audioSource.isPlaying) yield return null;
            yield return pointThree;

            int index = UnityEngine.Random.Range(0, SpinTheWheel.Length);
            audioSource.PlayOneShot(SpinTheWheel[index]);

            print("should unlock");
            wheelController.UnlockWheel();
        }

        private IEnumerator CameraGoesToBoard_coroutine()
        {
            yield return null;

            LeanTween.moveLocal(CameraTransform.gameObject, BoardViewCameraPos, 2).setEaseOutCirc();
            LeanTween.rotateLocal(CameraTransform.gameObject, BoardViewCameraRot, 2).setEaseOutCirc();

            // The two one-second waits cover the 2 s camera tween before the options appear.
            yield return oneSec;
            yield return oneSec;
            uiController.DisplayPlayerOptions();
        }

        internal void ReceiveSpinResult(int _result)
        {
            wheelValue = _result;

            if (_result == -1)
            {
                // Adds the negative of the current score, e.g. 700 + (-700) = 0.
                SetPlayerPoints(-PlayerPoint[CurrentPlayerIndex]);
                GoToNextPlayer();
                audioSource.PlayOneShot(Bankrupt[UnityEngine.Random.Range(0, Bankrupt.Length)]);
                return;
            }

            uiController.DisplayWheelValue(wheelValue);

            StartCoroutine(CameraGoesToBoard_coroutine());

        }

        internal void PlayerSelectedConstant(char _constant)
        {
            int numberOfInstances = MyGameUtilities.CountCharsInPath(phrase, _constant);

            if (numberOfInstances > 0)
            {
                // Pays per occurrence: 3 matches at a wheel value of 500 add 1500.
                SetPlayerPoints(numberOfInstances * wheelValue);
                boardController.RevealLetter(_constant);

                SoundManager_static.PlayExerciseResultDelayed(this, true, 0.6f);

                // allTilesRevealed was just recomputed by RevealLetter.
                if (boardController.allTilesRevealed)
                    RevealTheWinner();
                else
                    StartCoroutine(CameraGoesToWheel_coroutine());
            }
            else
            {
                // A miss passes the turn to the next player.
                audioSource.PlayOneShot(Sorry[UnityEngine.Random.Range(0, Sorry.Length)]);

                Debug.Log("no" + _constant);
                GoToNextPlayer();
            }
        }

        internal void PlayerSelectedVowel(char _vowel)
        {
            int numberOfInstances = MyGameUtilities.CountCharsInPath(phrase, _vowel);

            if (numberOfInstances > 0)
            {
                // A vowel costs a flat 250 whatever the count, charged only when it appears; the
                // UI offers vowels only while PlayerHasAtLeast250 holds.
                SetPlayerPoints(-250);
                boardController.RevealLetter(_vowel);
                SoundManager_static.PlayExerciseResultDelayed(this, true, 0.6f);
                if (boardController.allTilesRevealed)
                    RevealTheWinner();
                else
                {
                    StartCoroutine(CameraGoesToWheel_coroutine());
                }
            }
            else
            {
                SoundManager_static.PlayExerciseResultDelayed(this, false, 0.6f);

                GoToNextPlayer();

            }
        }

        internal void PlayerGuessesTheSentence(string _guessedPhrase)
        {
            // The UI passes the guess trimmed and lower-cased, so the comparison ignores case, but
            // spacing inside the phrase must match exactly.
            if (phrase.ToLower() == _guessedPhrase)
            {
                boardController.RevealAll();

                RevealTheWinner();

            }
            else
            {
                SoundManager_static.PlayExerciseResultDelayed(this, false, 0.6f);

                GoToNextPlayer();

            }
        }

        private void RevealTheWinner()
        {
            // The round winner gets a 1000 bonus on top of the current score.
            SetPlayerPoints(1000);
            uiController.PlayerWonTheRound();
        }

        internal IEnumerator RestartSceneAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);

            // Reloads this scene through the object tagged GameMaster, which restarts the whole
            // game.
            GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().LoadSceneByPath(gameObject.scene.path);

        }
        public void EndTheRound()
        {
            // Counter values 1 and 2 start a new round, reaching 3 shows the game winner, and any
            // further call restarts the scene.
            roundCounter++;

            if (roundCounter < MaxNumberOfRounds)
            {
                RoundSetup();
                // Rotates the starting team: with 3 players, round 1 starts at player 1 and round
                // 2 at player 2.
                CurrentPlayerIndex = numberOfPlayers > 0 ? roundCounter % numberOfPlayers : roundCounter;
                uiController.ActivateTheNextPlayer(CurrentPlayerIndex);

                int index = -1;

                // Sprites and name clips are paired only by equal asset names.
                for (int i = 0; i < teamNames.Count; i++)
                {
                    if (teamSprite[CurrentPlayerIndex].name == teamNames[i].name)
                    {
                        index = i;
                        break;
                    }
                }
                audioSource.PlayOneShot(teamNames[index]);
                // The category prompt is set to play 1.6 s after the team name.
                audioSource.clip = SelectCategory;
                audioSource.PlayDelayed(1.6f);
                uiController.ShowCategory();


            }
            else if (roundCounter == MaxNumberOfRounds)
                GameEnds();
            else
                StartCoroutine(RestartSceneAfterDelay(0.5f));

        }

        private void GameEnds()
        {
            print("the end game");
            uiController.PlayerWonTheGame();
            audioSource.PlayOneShot(VictorySound);

        }

        /// <summary>
        /// Used by the UI to decide whether the vowel option can be shown.
        /// </summary>
        internal bool PlayerHasAtLeast250()
        {
            return GetPlayerPoints() >= 250;
        }

        void ICreatePlayers.CreateThePlayers(List<Sprite> _teamAvatars)
        {
            teamSprite.Clear();
            // Add each sprite from the original list to the new list.
            for (int i = 0; i < _teamAvatars.Count; i++)
            {
                teamSprite.Add(_teamAvatars[i]);
            }

            numberOfPlayers = _teamAvatars.Count;
            print("we got teams");
            uiController.SetUpPlayer(teamSprite);

            for (int i = 0; i < numberOfPlayers; i++)
            {
                // One zero is appended to PlayerPoint per team, so PlayerPoint lines up with
                // player indices.
                PlayerPoint.Add(0);
            }
            AnnouncePlayersCoroutine = AnnounceThePlayers_coroutine();
            StartCoroutine(AnnouncePlayersCoroutine);

            RoundSetup();
        }

        private IEnumerator AnnounceThePlayers_coroutine()
        {
            int index = 0;
            yield return new WaitForSeconds(1.3f);
            audioSource.PlayOneShot(Welcome);
            while (audioSource.isPlaying) yield return null;
            for (int t = 0; t < teamSprite.Count; t++)
            {
                yield return pointThree;
                for (int i = 0; i < teamNames.Count; i++)
                {
                    if (teamSprite[t].name == teamNames[i].name)
                    {
                        index = i;
                        break;
                    }
                }
                audioSource.PlayOneShot(teamNames[index]);
                while (audioSource.isPlaying) yield return null;
                yield return pointThree;

                // "And" plays after the second-to-last name; for example, with 3 teams it comes
                // after the second.
                if (t == numberOfPlayers - 2)
                {
                    audioSource.PlayOneShot(And);
                    yield return new WaitForSeconds(.44f);
                }

            }

            yield return new WaitForSeconds(1);
            audioSource.PlayOneShot(LetsStart);
            yield return new WaitForSeconds(1.5f);


            // Announces the first team again, as it picks the first category.
            for (int i = 0; i < teamNames.Count; i++)
            {
                if (teamSprite[0].name == teamNames[i].name)
                {
                    index = i;
                    break;
                }
            }
            audioSource.PlayOneShot(teamNames[index]);
            while (audioSource.isPlaying) yield return null;
            uiController.ShowCategory();
            yield return new WaitForSeconds(.5f);
            audioSource.PlayOneShot(SelectCategory);






        }

        /// <summary>
        /// Empty: this game has no use for this ICreatePlayers callback.
        /// </summary>
        void ICreatePlayers.ChangeInNumberOfPossibleAnswers(int possibleAnswers)
        {
        }

        void ICreatePlayers.SetTimeLimit(int timeLimit)
        {
        }

        void ICreatePlayers.ReceiveDiceOrCoinResult(int value)
        {
        }

        internal void HideSpinningMessage()
        {
            SpinMessage.gameObject.SetActive(false);
        }
    }
}
