/*
 * Drives the on-screen panels of the game and forwards player choices to the manager. On each turn
 * the manager calls DisplayPlayerOptions, and the player opens the consonant, vowel or guess
 * panel. A clicked button's sibling index is mapped to a letter through the consonants or vowels
 * array before PlayerSelectedConstant or PlayerSelectedVowel is called. Used buttons stay greyed
 * and unclickable until ResetPanels runs for the next round, while constantCounter and
 * vowelCounter count picks since the category was shown and hide an option once its letters run
 * out. playerIndex mirrors the manager's current player so win messages can read that team's name.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using Coffee.UIEffects;

namespace Games.WheelOfFortune
{
    public class Game_WheelOfFortune_UI : MonoBehaviour
    {
        [SerializeField] private Game_WheelOfFortune_Mananger manager;
        public TMP_Text CategoryTMP;
        public GameObject Select_Category_Panel;
        public GameObject Select_Player_Option_Panel;
        [SerializeField] private GameObject Select_Constants_Panel;
        [SerializeField] private GameObject Select_Vowels_Panel;
        [SerializeField] private GameObject Guess_The_Phrase_Panel;
        public GameObject Player_Won_Panel;
        [SerializeField] private List<GameObject> _category = new List<GameObject>();
        /// <summary>
        /// Letters picked since ShowCategory last ran; compared with the array lengths to hide
        /// exhausted options.
        /// </summary>
        [SerializeField] private int constantCounter = 0;
        [SerializeField] private int vowelCounter = 0;

        public TMP_InputField playerInput;
        [SerializeField] private List<TMP_Text> playerScoreTMP;
        [SerializeField] private List<Transform> PlayerBoxTransform;

        /// <summary>
        /// Order must match the button order in each panel, since a button's sibling index picks
        /// the letter.
        /// </summary>
        char[] consonants = new char[] { 'B', 'C', 'D', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'V', 'W', 'X', 'Y', 'Z' };
        char[] vowels = new char[] { 'A', 'E', 'I', 'O', 'U' };
        /// <summary>
        /// -1 until the first ActivateTheNextPlayer, which then has no previous player box to grey
        /// out.
        /// </summary>
        int playerIndex = -1;

        public RectTransform PlayerSelectorRect;
        public GameObject WhiteBlockingPanel;

        public GameObject SelectPlayersPanel;

        [SerializeField] private Game_ParticleEffect game_ParticleEffect;

        [SerializeField] private TMP_Text TMP_WheelValue;

        public GameObject panelWheelValue;

        public void Awake()
        {
            WhiteBlockingPanel.SetActive(true);
            SelectPlayersPanel.SetActive(true);
            Select_Category_Panel.SetActive(false);
            Select_Player_Option_Panel.SetActive(false);

        }



        public void SetCategoryLabel(string category)
        {
            CategoryTMP.text = category;
        }

        internal void ShowCategory()
        {
            constantCounter = 0;
            vowelCounter = 0;
            Select_Category_Panel.SetActive(true);
            // Labels the nth button with the nth TextAsset name and stops at the shorter of the
            // two lists; ReceiveCategory relies on the same order.
            for (int i = 0; i < _category.Count && i < manager.categoryList.Length; i++)
            {
                TMP_Text textComponent = _category[i].GetComponentInChildren<TMP_Text>();
                if (textComponent != null)
                {
                    textComponent.text = manager.categoryList[i].name;

                    // Assign the name of the Nth TextAsset to the Nth panel's TMP_Text component.
                }
            }
        }
        internal void HideSelectCategoryPanel()
        {
            Select_Category_Panel.SetActive(false);
        }


        internal void DisplayPlayerOptions()
        {
            Select_Player_Option_Panel.SetActive(true);
            // Child 1 is the vowel option: it is shown only when the player can pay 250 and some
            // vowel is left.
            if (manager.PlayerHasAtLeast250() && vowelCounter < vowels.Length)
                Select_Player_Option_Panel.transform.GetChild(1).gameObject.SetActive(true);
            else
                Select_Player_Option_Panel.transform.GetChild(1).gameObject.SetActive(false);


            // Child 0 is the consonant option, hidden once all 21 consonants have been picked this
            // round.
            if (constantCounter < consonants.Length)
                Select_Player_Option_Panel.transform.GetChild(0).gameObject.SetActive(true);
            else
                Select_Player_Option_Panel.transform.GetChild(0).gameObject.SetActive(false);

            print(vowels.Length);
            print(consonants.Length);
        }

        public void PlayerWantsTheConstants()
        {
            Select_Player_Option_Panel.SetActive(false);
            Select_Constants_Panel.SetActive(true);
        }

        public void PlayerWantsTheVowels()
        {
            panelWheelValue.SetActive(false);
            Select_Player_Option_Panel.SetActive(false);
            Select_Vowels_Panel.SetActive(true);

        }

        public void PlayerWantsToSayTheSentence()
        {
            panelWheelValue.SetActive(false);
            Select_Player_Option_Panel.SetActive(false);
            Guess_The_Phrase_Panel.SetActive(true);
        }

        public void ConstantSelected(Transform _constantTransform)
        {
            Select_Constants_Panel.SetActive(false);

            Image image = _constantTransform.GetComponent<Image>();
            if (image != null)
            {
                image.raycastTarget = false;
                image.color = new Color32(159, 159, 159, 255);
            }
            // The manager is called before the counter rises, so the next DisplayPlayerOptions
            // sees the updated count.
            manager.PlayerSelectedConstant(consonants[_constantTransform.GetSiblingIndex()]);
            constantCounter++;
        }

        public void VowelSelected(Transform _vowelTransform)
        {

            Select_Vowels_Panel.SetActive(false);

            Image image = _vowelTransform.GetComponent<Image>();
            if (image != null)
            {
                image.raycastTarget = false;
                image.color = new Color32(159, 159, 159, 255);
            }
            manager.PlayerSelectedVowel(vowels[_vowelTransform.GetSiblingIndex()]);
            vowelCounter++;
        }

        public void PhraseGuessed()
        {
            Guess_The_Phrase_Panel.SetActive(false);

            // Trimmed and lower-cased here; the manager lower-cases its phrase to compare.
            string guessedPhrase = playerInput.text.Trim().ToLower();
            manager.PlayerGuessesTheSentence(guessedPhrase);

            // Clears the field for the next guess.
            playerInput.text = "";
        }

        internal void PlayerWonTheRound()
        {
            string message = " <size=50>";
            // Reads the name of the last activated player from the second child of that player's
            // box.
            string teamName = PlayerBoxTransform[playerIndex].GetChild(1).GetComponent<TMP_Text>().text;
            message += teamName;

            message += " Won the Round!</size>\r\nClick anywere to continue....";
            Player_Won_Panel.SetActive(true);
            Player_Won_Panel.transform.GetChild(1).GetComponent<TMP_Text>().text = message;
        }

        internal void PlayerWonTheGame()
        {
            Player_Won_Panel.SetActive(true);

            // IndexOf returns the first maximum, so a tie goes to the lowest-numbered team, e.g.
            // [900, 1200, 1200] gives index 1.
            int maxValue = Mathf.Max(manager.PlayerPoint.ToArray());

            int index = manager.PlayerPoint.IndexOf(maxValue);
            string teamName = PlayerBoxTransform[index].GetChild(1).GetComponent<TMP_Text>().text;

            string Message = "<size=50>" + teamName + " Won the Game!</size>\r\nClick anywhere to restart....";
            // Unlike PlayerWonTheRound, this writes to the first TMP_Text found in the panel.
            Player_Won_Panel.GetComponentInChildren<TMP_Text>().text = Message;

            game_ParticleEffect.CallParticleSystem();
            panelWheelValue.SetActive(false);
        }

        public void UpdatePlayerScore(int playerIndex, int newScore)
        {
            playerScoreTMP[playerIndex].text = newScore.ToString();

        }

        internal void FillInCategoryLabel(string _categoryName)
        {
            CategoryTMP.text = "Category:<br>" + _categoryName;
        }

        internal void ActivateTheNextPlayer(int _newPlayerIndex)
        {
            if (playerIndex != -1)
            {
                PlayerBoxTransform[playerIndex].GetChild(1).GetComponent<TMP_Text>().color = Color.gray;
                playerScoreTMP[playerIndex].color = Color.gray;
            }

            PlayerBoxTransform[_newPlayerIndex].GetChild(1).GetComponent<TMP_Text>().color = Color.white;
            playerScoreTMP[_newPlayerIndex].color = Color.white;

            // Selector x = 6 + index * 364, e.g. player 2 gives 734; 6 is player 0's spot, which
            // SetUpPlayer also uses.
            LeanTween.moveX(PlayerSelectorRect, 6 + _newPlayerIndex * 364, 1).setEaseOutElastic();
            playerIndex = _newPlayerIndex;

            DisplaySpinWheelMessage();
        }

        internal void DisplaySpinWheelMessage()
        {
        }

        internal void SetUpPlayer(List<Sprite> _teamSprite)
        {
            print(_teamSprite.Count);
            // Box 0 is left active; the next loop re-enables one box per team.
            for (int i = 1; i < PlayerBoxTransform.Count; i++)
                PlayerBoxTransform[i].gameObject.SetActive(false);

            for (int t = 0; t < _teamSprite.Count; t++)
            {

                PlayerBoxTransform[t].gameObject.SetActive(true);
                PlayerBoxTransform[t].GetChild(0).GetComponent<RawImage>().texture = _teamSprite[t].texture;
                PlayerBoxTransform[t].GetChild(1).GetComponent<TMP_Text>().text = _teamSprite[t].name;
                playerScoreTMP[t].text = "0";
            }

            LeanTween.moveX(PlayerSelectorRect, 6, 1);
        }

        internal void ResetPanels()
        {
            // Re-enables every child except the last, which is left as it is.
            for (int i = 0; i < Select_Constants_Panel.transform.childCount - 1; i++)
            {
                Image image_Panel = Select_Constants_Panel.transform.GetChild(i).GetComponent<Image>();
                image_Panel.raycastTarget = true;
                image_Panel.color = Color.white;
                UIShadow shadowEffect = Select_Constants_Panel.transform.GetChild(i).GetComponent<UIShadow>();
                if (shadowEffect != null)
                {
                    shadowEffect.enabled = false; // Disable the UIShadow
                }
            }
            for (int i = 0; i < Select_Vowels_Panel.transform.childCount - 1; i++)
            {
                Image image_Panel = Select_Vowels_Panel.transform.GetChild(i).GetComponent<Image>();
                image_Panel.raycastTarget = true;
                image_Panel.color = Color.white;
                UIShadow shadowEffect = Select_Vowels_Panel.transform.GetChild(i).GetComponent<UIShadow>();
                if (shadowEffect != null)
                {
                    shadowEffect.enabled = false; // Disable the UIShadow
                }
            }
        }

        internal void DisplayWheelValue(int wheelValue)
        {
            panelWheelValue.SetActive(true);
            TMP_WheelValue.text = wheelValue.ToString();
            // Overwrites the plain text set above with the same number in rich-text colour.
            TMP_WheelValue.text = string.Format("<color=#651100>{0}</color>", wheelValue);
        }
    }
}
