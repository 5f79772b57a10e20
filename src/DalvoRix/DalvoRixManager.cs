/*
 * Runs a ten-question supermarket quiz for teams and then passes their collected ingredients to a
 * trading screen. Awake hides the question and trade panels, and the start button opens player
 * selection. CreateThePlayers builds one Team per chosen avatar sprite, then gives the options
 * controller and the trader the same sprite list, so team j lines up with option slot j. Each
 * NextButtonPressed call moves QuestionIndex forward and gives every team the ingredient matching
 * its chosen answer. After the tenth question it switches to DisplayRecipesAndTradeOptions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalvoRix
{
    public class DalvoRixManager : MonoBehaviour, ICreatePlayers
    {

        [SerializeField] private Button startGameButton;
        [SerializeField] private GameObject panelInformation;
        public GameObject SelectPlayersPanel;
        public GameObject QuestionPanel;
        public GameObject TradePanel;
        public DalvoRix_OptionsController OptionsController;
        /// <summary>
        /// Looked up on the same GameObject in Start; StartGame uses it to play a sound.
        /// </summary>
        private SAMaster saMaster;
        public DalvoRix_Trader Trader;

        /// <summary>
        /// Zero-based index of the question on screen; it reaches 10, the length of Questions, once
        /// every question is answered.
        /// </summary>
        public int QuestionIndex = 0;

        public List<Team> Teams = new List<Team>();
        /// <summary>
        /// Fixed at ten entries; NextButtonPressed ends the quiz when QuestionIndex hits 10, so
        /// this length and that check go together.
        /// </summary>
        public SuperMarketQuestion[] Questions = new SuperMarketQuestion[10];


        public void Start()
        {
            saMaster = GetComponent<SAMaster>();
            startGameButton.onClick.AddListener(() => StartGame());
        }

        /// <summary>
        /// Awake runs before Start, so both panels are hidden before the first frame.
        /// </summary>
        public void Awake()
        {
            QuestionPanel.SetActive(false);
            TradePanel.SetActive(false);
        }

        public void StartGame()
        {
            saMaster.RequestToPlaySASound(null);
            SelectPlayersPanel.SetActive(true);
            startGameButton.gameObject.SetActive(false);

            panelInformation.SetActive(false);
        }

        /// <summary>
        /// Team names come from the sprite names, one team per sprite in list order; Teams is
        /// appended to, not cleared.
        /// </summary>
        void ICreatePlayers.CreateThePlayers(List<Sprite> _teamAvatars)
        {
            for (int j = 0; j < _teamAvatars.Count; j++)
            {
                Team t = new Team();
                t.teamName = _teamAvatars[j].name;
                Teams.Add(t);
            }

            OptionsController.SetUpButtons(_teamAvatars);
            Trader.SetUpTeams(_teamAvatars);
            BeginGame();
        }

        private void BeginGame()
        {
            DisplayQuestion();
        }

        private void DisplayQuestion()
        {
            QuestionPanel.SetActive(true);
            OptionsController.SetupForNewQuestion(Questions[QuestionIndex]);
        }

        public void NextButtonPressed()
        {
            // Incremented first, so the question just answered is read below as QuestionIndex - 1.
            QuestionIndex++;

            //give the teams the ingredients of the option they have chosen
            for (int j = 0; j < Teams.Count; j++)
            {
                // groupOption[j] is taken as team j's chosen answer and used as an index into that
                // question's IngredientGiven array.
                Teams[j].IngredientTheTeamHas.Add(Questions[QuestionIndex - 1].IngredientGiven[OptionsController.groupOption[j]]);
            }

            // After ten answers the options controller is hidden and the trade screen opens;
            // otherwise the next question is shown.
            if (QuestionIndex == 10)
            {
                OptionsController.gameObject.SetActive(false);
                DisplayRecipesAndTradeOptions();
            }
            else
            {
                DisplayQuestion();
            }
        }

        public void DisplayRecipesAndTradeOptions()
        {
            TradePanel.SetActive(true);
            Trader.InitializeThePanel(Teams);
        }

        void ICreatePlayers.ReceiveDiceOrCoinResult(int value)
        {

        }

        /// <summary>
        /// Skips player selection and the questions: builds six teams from the first six avatars,
        /// gives each one ingredient per question, then opens the trade panel directly.
        /// </summary>
        public void TESTING_AutoEntries()
        {
            print("TESTING");
            AvatarController av = FindFirstObjectByType<AvatarController>();

            List<Sprite> sprs = new List<Sprite>();
            sprs.Add(av.ListOfAvatars[0]);
            sprs.Add(av.ListOfAvatars[1]);
            sprs.Add(av.ListOfAvatars[2]);
            sprs.Add(av.ListOfAvatars[3]);
            sprs.Add(av.ListOfAvatars[4]);
            sprs.Add(av.ListOfAvatars[5]);

            OptionsController.SetUpButtons(sprs);
            Trader.SetUpTeams(sprs);

            SelectPlayersPanel.SetActive(false);
            QuestionPanel.SetActive(false);

            for (int j = 0; j < sprs.Count; j++)
            {
                Team t = new Team();
                t.teamName = sprs[j].name;
                int option1 = 0;
                for (int k = 0; k < Questions.Length; k++)
                {
                    // Teams 0 and 1 take answer 0 of every question and the rest take answer 1,
                    // giving two different ingredient sets to trade with.
                    if (j == 0 || j == 1)
                    {
                        option1 = 0;
                    }
                    else
                    {
                        option1 = 1;
                    }
                    t.IngredientTheTeamHas.Add(Questions[k].IngredientGiven[option1]);
                }

            
                Teams.Add(t);
            }

            TradePanel.SetActive(true);

            Trader.InitializeThePanel(Teams);
        }

        void ICreatePlayers.SetTimeLimit(int timeLimit)
        {
        }

        void ICreatePlayers.ChangeInNumberOfPossibleAnswers(int possibleAnswers)
        {
        }

        /// <summary>
        /// Serializable so the Inspector can show each team's name and ingredient list.
        /// </summary>
        [System.Serializable]
        public class Team
        {
            public string teamName;
            public List<Ingredients> IngredientTheTeamHas = new List<Ingredients>();
        }

        public enum Ingredients
        {
            salami,
            lemon_juice,
            mayonnaise,

            tomato,     // Vegetables
            lettuce,
            onion,
            garlic,
            mushrooms,
            peas,
            carrots,

            strawberries,     // Fruit
            oranges,

            chicken,    // Meat

            beef,
            pork,
            fish,
            sausage,


            lamb,

            sandwich_bread,    // Bread

            biscuits,
            pizza_bread,

            potatoes,   // Starches

            rice,
            spaghetti,

            curry_sauce,      // Sauce

            oil,

            tomato_sauce,
            butter,
            cream,

            milk,       // Dairy

            egg,

            cheese,

            chocolate, // Sugar

            lemons
        }

        [System.Serializable]
        public class SuperMarketQuestion
        {
            public string QuestionString = string.Empty;
            public string[] Answers = new string[3];
            /// <summary>
            /// Indexed by the chosen option in NextButtonPressed; defaults to three entries, like
            /// Answers.
            /// </summary>
            public Ingredients[] IngredientGiven = new Ingredients[3];
        }

    }
}
