using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static DalvoRix.DalvoRixManager;

/// <summary>
/// Drives the recipe picking round and then the ingredient trading between teams, all through fixed
/// child positions: child 0 holds team avatars, child 1 the recipe cards, child 2 the per-team
/// trade panels.
/// </summary>
public class DalvoRix_Trader : MonoBehaviour
{
    [Tooltip("1-load all Recipes. 2-load CABLE ILS x 3 for Chef dude. 3-load MUWNS for Woman. 4-load CANWA for Ornette 5-load PLAWA soup for Man.")]
    public List<RecipeList> RecipeLists = new List<RecipeList>();
    [Tooltip("You need a reference to the tradeTables, but this suppose to be a child of the panel you are opening. So be sure that the panel is deacktivated at the start. Be sure to reset the TT_WFD_Trade_canvas and set it back to active when hidden in editor")]
    public GameObject TradeTables;
    private List<Sprite> teamSprites = new List<Sprite>();

    //Internal class for keeping track of each team as we go.
    [Serializable]
    private class TeamTrades
    {
        public List<Ingredients> TeamsIngredients = new List<Ingredients>();
        public List<Ingredients> IngredientTheTeamNeeds = new List<Ingredients>();
        public List<Ingredients> IngredientTheTeamOffers = new List<Ingredients>();
    }

    [Serializable]
    public class RecipeList
    {
        public List<Ingredients> RecipeIngredients = new List<Ingredients>();
    }

    //And internal class to keep track of the teams.
    private List<TeamTrades> teamTrades;
    //For keeping track of which team is viewing which shopping list.
    private int index = 0;
    //This value needed for while loops. Initialized durring an event
    private int numberOfTeams;
    //The TickedIngredients texture needs to be white, or the appropriate colour. This way more colours can be added over multiple uses.
    [Tooltip("The array should contain the ticker items, but the tickers need to be WHITE for the script to property change the texture to marked(ticked) or unmarked.")]
    public DalvoRix_TickIngredient[] TickIngredients;
    [Tooltip("Texture applied to the Ingredients the teams have been granted.")]
    public Texture TickedTexture;
    [Tooltip("Texture applied to the Ingredients the teams have not been granted.")]
    public Texture DefaultTexture;
    [Tooltip("Animation curve when Shifting NormalTransform Into ZoomScreen")]
    public AnimationCurve ShiftIn;
    [SerializeField]
    [Tooltip("You will get this test in the sequence the recipe TitleMenu boxes are listed in the array. <br/> 1]:Player One <br/>2]:Player Two <br/>3]:Player Three <br/>4]:Player Four <br/>5]:Player Five")]
    private TMP_Text[] titleMenu;
    //Panel Size for non selected Recipes
    private Vector2 frameNormalSize = new Vector2(126f, 134f);
    //Panel Size for selected Recipes
    private Vector2 frameHighlightedSize = new Vector2(140f, 145f);
    //Number of text boxes in the wants panel
    private const int numberOfWantTMP = 7;
    //This number is related to the row setup in the prefabed team panels in the Trader. Nine is the number of buttons on the left, and eight on the right. This is revised later to 17 (7 wants, and 10 gives)
    private const int numberOfGiveButtons = 17;
    //A tracking integer of teams who have selected a recipe
    public List<int> selectedRecipeIndex = new List<int>();
    //This bool just exits out of the PointerEventFunction if true
    private bool allTeamsHaveList = false;
    //Sound for a bad selection.
    public AudioClip badSelectionSound;
    //When both buttons in the trading panel have been pressed. We test for 1]: recipe match. 2]: ownership. If successful we swap the ingredients.
    private DalvoRix_TradeButton[] pressedTradeButtons = new DalvoRix_TradeButton[2];
    //A string used to show the results of the trades.
    private string transactionMessage;
    //The panel showing the results of trades.
    public DalvoRix_TradingMessenger tradingMessenger;
    //When all trades are made the ingredientsAreFree Button is activated and an extra tradeTable
    public GameObject FreeItemButton;
    //Counter for collecting Winners, if more than one.
    public List<int> winners = new List<int>();

    //Call when two ingredient buttons have been pressed on a panel.
    private void UpdateNeedDisplayForTeam(int _teamIndex)
    {
        //Activate panel
        transform.GetChild(2).GetChild(_teamIndex).gameObject.SetActive(true);
        //GetList
        RectTransform _wantPanelRect = transform.GetChild(2).GetChild(_teamIndex).GetChild(0) as RectTransform;
        // The want panel has seven text rows, so a recipe needing more than seven missing
        // ingredients would run past the prefab's children.
        int numberOfIngredientsIWant = teamTrades[_teamIndex].IngredientTheTeamNeeds.Count;
        //Set buttons active and populate them., with numberOfOfTextBoxes being most
        for (int i = 0; i < numberOfIngredientsIWant; i++)
        {
            _wantPanelRect.GetChild(i).gameObject.SetActive(true);
            _wantPanelRect.GetChild(i).GetComponent<TMP_Text>().text = teamTrades[_teamIndex].IngredientTheTeamNeeds[i].ToString().Replace('_',' ');
        }
        //Deactivate left over
        for (int j = numberOfIngredientsIWant; j < numberOfWantTMP; j++)
        {
            _wantPanelRect.GetChild(j).gameObject.SetActive(false);
        }
        //Resize the Wants Panel
        _wantPanelRect.sizeDelta = new Vector2(_wantPanelRect.sizeDelta.x, (56 + (numberOfIngredientsIWant * 55)));
    }

    //Call when two ingredient buttons have been pressed on a panel.
    private void UpdateOfferDisplayForTeam(int _teamIndex)
    {
        //Get the panel to set
        RectTransform _giveRect = transform.GetChild(2).GetChild(_teamIndex).GetChild(0).GetChild(7) as RectTransform;
        //Get the number of each I have to set
        int numberOfIngredientsIGive = teamTrades[_teamIndex].IngredientTheTeamOffers.Count;
        print("numberOfIngredientsIGive= " + numberOfIngredientsIGive);
        //Set buttons active and populate them., with numberOfOfTextBoxes being most
        for (int i = 0; i < numberOfIngredientsIGive; i++)
        {
            print(i);
            _giveRect.GetChild(i).gameObject.SetActive(true);
            print(teamTrades[_teamIndex].IngredientTheTeamOffers[i].ToString());
            _giveRect.GetChild(i).GetChild(0).GetComponent<TMP_Text>().text = teamTrades[_teamIndex].IngredientTheTeamOffers[i].ToString().Replace('_', ' '); ;
        }
        //Deactivate left over
        for (int j = numberOfIngredientsIGive; j < numberOfGiveButtons; j++)
        {
            _giveRect.GetChild(j).gameObject.SetActive(false);
        }
        //Resize the Wants Panel
        _giveRect.sizeDelta = new Vector2(_giveRect.sizeDelta.x, (numberOfIngredientsIGive * 65) + 65);
        //necessary refs
        RectTransform _shoppingListForTeam = transform.GetChild(2).GetChild(_teamIndex).GetChild(0) as RectTransform;
        RectTransform _giveOrWantPanelRect = transform.GetChild(2).GetChild(_teamIndex) as RectTransform;
        print(transform.GetChild(2).GetChild(_teamIndex).gameObject.name);
        print("givePanelRect.sizeDelta.y + wantPanelRect.sizeDelta.y" + _giveRect.sizeDelta.y + " | " + _shoppingListForTeam.sizeDelta.y);
        //Resize
        _giveOrWantPanelRect.sizeDelta = new Vector2(_giveOrWantPanelRect.sizeDelta.x, _giveRect.sizeDelta.y + _shoppingListForTeam.sizeDelta.y + 8);
        // The whole trader only grows, never shrinks, keeping 260 of room below the tallest team
        // panel.
        if ((transform as RectTransform).sizeDelta.y <  _giveOrWantPanelRect.sizeDelta.y + 260)
        {
            (transform as RectTransform).sizeDelta = new Vector2(1800, _giveOrWantPanelRect.sizeDelta.y + 260);
        }
    }

    /// <summary>
    /// Must run before InitializeThePanel, since it sets numberOfTeams and fills
    /// selectedRecipeIndex with -1 for every team.
    /// </summary>
    internal void SetUpTeams(List<Sprite> _teamAvatars)
    {
        teamSprites = _teamAvatars;
        numberOfTeams = teamSprites.Count;
        //Deactivate the everything thats left over
        for (int i = 5; i >= teamSprites.Count; i--)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
        }
        // Re-sort after hiding so the remaining panels close up into rows.
        transform.GetChild(2).GetComponent<RankMyRectTransforms>().SortByRows();
        //Cycle through setting up teams
        for (int i = 0; i < teamSprites.Count; i++)
        {
            transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<RawImage>().texture = teamSprites[i].texture;
        }
        (transform.GetChild(1) as RectTransform).anchoredPosition = Vector2.left * 2000;
        for (int i = 0; i < numberOfTeams; i++)
        {
            // -1 marks a team with no recipe yet; UpdateTeamTradeLists must not run for a team
            // still at -1.
            selectedRecipeIndex.Add(-1);
        }
    }
    private void SortGrid()
    {
        transform.GetChild(2).GetComponent<RankMyRectTransforms>().SortByRows();
    }

    /// <summary>
    /// Copies each team's starting ingredients so trades here change only these copies, then starts
    /// the picking round at the current index.
    /// </summary>
    internal void InitializeThePanel(List<Team> _teams)
    {
        teamTrades = new List<TeamTrades>();
        for (int i = 0; i < _teams.Count; i++)
        {
            TeamTrades _team = new TeamTrades();
            for (int j = 0; j < _teams[i].IngredientTheTeamHas.Count; j++)
            {
                _team.TeamsIngredients.Add(_teams[i].IngredientTheTeamHas[j]);
            }
            teamTrades.Add(_team);
        }
        ShowTheShopingLists();
    }

    private void ShowTheShopingLists()
    {
        // index selects the team whose turn it is; it must be below teamSprites.Count here.
        playersNameTMP.text = teamSprites[index].name + ",";
        if (!allTeamsHaveList)
        {
            //First toggle the previou highlighted element, highlighed element recediing into the normalTransition
            if (index > 0)
            {
                transform.GetChild(0).GetChild(index - 1).GetComponent<RawImage>().color = Color.white;
                (transform.GetChild(0).GetChild(index - 1) as RectTransform).sizeDelta = frameNormalSize;
            }
            transform.GetChild(0).GetChild(index).GetComponent<RawImage>().color = Color.yellow;
            (transform.GetChild(0).GetChild(index) as RectTransform).sizeDelta = frameHighlightedSize;
            LeanTween.scale(transform.GetChild(0).GetChild(index).gameObject, Vector2.one * 1.2f, 1f).setEasePunch();
            // The recipe cards slide out first; the shift-in below waits 0.7 seconds, the same
            // length, so the two moves follow each other.
            LeanTween.moveX(transform.GetChild(1) as RectTransform, -2000, 0.7f).setEaseInCubic();
        }

        //Tick the items the team is in possession of
        for (int i = 0; i < TickIngredients.Length; i++)
        {
            bool _tickIt = false;
            for (int j = 0; j < teamTrades[index].TeamsIngredients.Count; j++)
            {
                if (TickIngredients[i].Ingredient == teamTrades[index].TeamsIngredients[j])
                {
                    TickIngredients[i].myRawimage.texture = TickedTexture;
                    _tickIt = true;
                    break;
                }
            }
            if(!_tickIt)
            {
                TickIngredients[i].myRawimage.texture = DefaultTexture;
            }
        }
        //Shift In the shopping list
        LeanTween.moveX(transform.GetChild(1) as RectTransform, 0, 2.4f).setEase(ShiftIn).setDelay(0.7f).setOnComplete(ActivateShopingLists);
    }

    public void RecipeSelected(Transform _recipeTransform)
    {
        playersNameTMP.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        DeactivateShopingLists();
        //Keep track of the team's recipe selection for each team, in a global list. (See Variables)
        selectedRecipeIndex[index] = _recipeTransform.GetSiblingIndex();
        string _recipeName = _recipeTransform.name;
        //Display the recipe name in the correct place in the Message Three
        if (index < titleMenu.Length)
        {
            titleMenu[index].text = _recipeName;
        }
        //If we have not yet gone through all the teams, we show the shoping list appropriately
        index++;
        Debug.Log(_recipeTransform.name);
        // After the last team, or when one team is re-picking from the trade stage, this goes
        // straight back to the trade tables.
        if (index < teamSprites.Count && !allTeamsHaveList)
        {
            ShowTheShopingLists();
        }
        else
        {
            //Last recipe selected in roundabout and highlighted
            if (!allTeamsHaveList)
            {
                // Highlight removal runs only on the first full round; when re-picking, the avatar
                // has already left child 0 for a trade panel.
                transform.GetChild(0).GetChild(index - 1).GetComponent<RawImage>().color = Color.white;
                (transform.GetChild(0).GetChild(index - 1) as RectTransform).sizeDelta = frameNormalSize;
            }
            //All teams have chosen their lists
            //Drop out the last team list to move into the trading area
            LeanTween.moveX(transform.GetChild(1) as RectTransform, -2000, 0.7f).setEaseInCubic();
            //Dont allow the show text popup and recipe selection again.
            allTeamsHaveList = true;
            ShowTradeTables();
        }
    }

    [Tooltip("TitleTopCenter TMP ->Messenger-Screen-")]
    public TMP_Text playersNameTMP;

    private void DeactivateShopingLists()
    {
        // Assumes exactly five recipe cards under child 1.
        for (int i = 0; i < 5; i++)
        {
            transform.GetChild(1).GetChild(i).GetComponent<RawImage>().raycastTarget = false;

        }
    }
    private void ActivateShopingLists()
    {
        for (int i = 0; i < 5; i++)
        {
            transform.GetChild(1).GetChild(i).GetComponent<RawImage>().raycastTarget = true;
        }
    }

    private void ShowTradeTables()
    {
        // Team 0's ingredient count stands in for every team, since each free-item round adds one
        // to every team.
        if(teamTrades[0].TeamsIngredients.Count < numberOfGiveButtons)
        {
            FreeItemButton.SetActive(true);
        }
        playersNameTMP.text = string.Empty;
        playersNameTMP.transform.GetChild(0).GetComponent<TMP_Text>().text = " Discuss with the other teams,<br>" +
                                                                             "what you want and what you want ot trade, " +
                                                                             "when ready select the two items for trade.";
        (playersNameTMP.transform.GetChild(0) as RectTransform).sizeDelta  = new Vector2(1760, 80);
        //We update the teams trading panels and lists
        for (int i = 0; i < teamTrades.Count; i++)
        {
            // Order matters: the lists are rebuilt before the two displays read them.
            UpdateTeamTradeLists(i);
            UpdateNeedDisplayForTeam(i);
            UpdateOfferDisplayForTeam(i);
            ShiftGroupChars(i);
        }
        // A team may already hold its whole recipe at the start; then the trade tables stay hidden
        // and the celebration runs instead.
        if (!CheckIfWeHaveAWinner())
        {
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Always takes child 0 because each move reparents the first avatar away, so the next avatar
    /// becomes child 0; after a re-pick, child 0 is empty and nothing moves.
    /// </summary>
    private void ShiftGroupChars(int _teamIndex)
    {
        if (transform.GetChild(0).childCount > 0)
        {
            var _teamAvatar = transform.GetChild(0).GetChild(0) as RectTransform;
            _teamAvatar.SetParent(transform.GetChild(2).GetChild(_teamIndex));
            LeanTween.move(_teamAvatar, new Vector2(-109, 38), 0.8f).setDelay(1);
            LeanTween.scale(_teamAvatar, Vector2.one *0.5f, 0.8f).setDelay(1);
        }
    }

    private void UpdateTeamTradeLists(int _teamIndex)
    {//Update the trade lists
        // Throws if this team's recipe is still -1.
        List<Ingredients> _recipe = RecipeLists[selectedRecipeIndex[_teamIndex]].RecipeIngredients;
        teamTrades[_teamIndex].IngredientTheTeamNeeds.Clear();
        teamTrades[_teamIndex].IngredientTheTeamOffers.Clear();
        //Populate the need list.
        foreach (Ingredients _ing in _recipe)
        {
            // Needs are recipe items the team lacks, and offers are held items not in the recipe,
            // so an ingredient the recipe needs can never be traded away.
            if (teamTrades[_teamIndex].TeamsIngredients.Contains(_ing) == false)
            {
                teamTrades[_teamIndex].IngredientTheTeamNeeds.Add(_ing);
            }
        }
        // Winners are only ever added, never removed, so a team that once completed its recipe
        // stays a winner.
        if (teamTrades[_teamIndex].IngredientTheTeamNeeds.Count == 0 && !winners.Contains(_teamIndex))
        {
            winners.Add(_teamIndex);
        }
        //Then the give list
        foreach (var _item in teamTrades[_teamIndex].TeamsIngredients)
        {
            if (!_recipe.Contains(_item))
            {
                teamTrades[_teamIndex].IngredientTheTeamOffers.Add(_item);
            }
        }
    }

    /// <summary>
    /// The first press is stored; a second press from the same team (the y of myData) replaces it,
    /// and a press from another team completes the pair.
    /// </summary>
    public void TradeButtonPressed(DalvoRix_TradeButton _buttonScr)
    {
        if (pressedTradeButtons[0] == null)
        {
            pressedTradeButtons[0] = _buttonScr;
        }
        else
        {
            if (pressedTradeButtons[0].myData.y == _buttonScr.myData.y)             //check we are not selecting from the one team
            {
                pressedTradeButtons[0].Reset();
                pressedTradeButtons[0] = _buttonScr;
                return;
            }
            pressedTradeButtons[1] = _buttonScr;
            //We "MakeTrade()" when both buttons are selected
            MakeTrade();

        }
    }

    public void MakeTrade()
    {
        transactionMessage = string.Empty;
        bool _makingTrade = true;
        // x of myData is the button's row in the offer list and y is the team, so the row must
        // still match IngredientTheTeamOffers after the last redraw.
        int _ingIndex_takingFrom = (int)pressedTradeButtons[0].myData.x;
        int _teamIndexTheGivingTo = (int)pressedTradeButtons[0].myData.y;
        int _ingIndex_givingTo = (int)pressedTradeButtons[1].myData.x;
        int _teamIndexTakingFrom = (int)pressedTradeButtons[1].myData.y;
        Ingredients _ingIfrom = teamTrades[_teamIndexTheGivingTo].IngredientTheTeamOffers[_ingIndex_takingFrom];
        Ingredients _ingItaking = teamTrades[_teamIndexTakingFrom].IngredientTheTeamOffers[_ingIndex_givingTo];
        print(_ingIfrom.ToString() + "  =  " + _ingItaking.ToString());
        // Swapping the same ingredient would change nothing, so the trade is refused.
        if (_ingIfrom == _ingItaking)
        {
            _makingTrade = false;
            pressedTradeButtons[0].Shake();
            pressedTradeButtons[1].Shake();
        }
        // Each team may hold an ingredient only once, so a team never receives an item it already
        // has.
        if (teamTrades[_teamIndexTheGivingTo].TeamsIngredients.IndexOf(_ingItaking) != -1)    //check we dont already have the item
        {
            print("teamA has " + _ingItaking);
            _makingTrade = false;
            int _transformInd= -1;
            var _panel = transform.GetChild(2).GetChild(_teamIndexTheGivingTo).GetChild(0).GetChild(7);
            // Only the first ten offer buttons are searched for the matching label to shake.
            for (int i = 0; i < 10; i++)
            {
                if (_panel.GetChild(i).GetChild(0).GetComponent<TMP_Text>().text == _ingItaking.ToString().Replace('_', ' '))
                {
                    _transformInd = i;
                    break;
                }
            }
            if (_transformInd != -1)
            {
                _panel.GetChild(_transformInd).GetComponent<DalvoRix_TradeButton>().Shake();
            }
            transactionMessage = "<color=red>Trade canceled!<br>" + teamSprites[_teamIndexTheGivingTo].name + " you already have the ingredient " + _ingItaking.ToString() + ".</color><br>";
        }
        if (teamTrades[_teamIndexTakingFrom].TeamsIngredients.IndexOf(_ingIfrom) != -1)
        {//check the taking team has not  got that item we wanted for ourselves. 
            _makingTrade = false;
            int _transformInd = -1;
            var _panel = transform.GetChild(2).GetChild(_teamIndexTakingFrom).GetChild(0).GetChild(7);
            for (int i = 0; i < 10; i++)
            {
                if (_panel.GetChild(i).GetChild(0).GetComponent<TMP_Text>().text == _ingIfrom.ToString().Replace('_', ' '))
                {
                    _transformInd = i;
                    break;
                }
            }
            if (_transformInd != -1)
            {
                _panel.GetChild(_transformInd).GetComponent<DalvoRix_TradeButton>().Shake();
            }
            // If both teams already hold the item, the second reason is appended to the first.
            if(transactionMessage == string.Empty)
            {
                transactionMessage = "<color=red>Trade canceled!<br>";
            }
            transactionMessage += "<color=red>" + teamSprites[_teamIndexTakingFrom].name + " you already have the ingredient " + _ingIfrom.ToString() + ".</color>";
        }
        // Offers and holdings are both updated before the lists are rebuilt, and the rebuild then
        // recomputes both from the holdings.
        if (_makingTrade)
        {
            //Remove the ingredients from the givePanel. Easier here.
            teamTrades[_teamIndexTheGivingTo].IngredientTheTeamOffers.Remove(_ingIfrom);
            //Remove the ingredients from the givePanel. Easier here.
            teamTrades[_teamIndexTheGivingTo].TeamsIngredients.Remove(_ingIfrom);
            //Also
            teamTrades[_teamIndexTakingFrom].IngredientTheTeamOffers.Remove(_ingItaking);
            //Remove both from the ingredients the team has
            teamTrades[_teamIndexTakingFrom].TeamsIngredients.Remove(_ingItaking);
            //And add the opposite items
            teamTrades[_teamIndexTheGivingTo].TeamsIngredients.Add(_ingItaking);
            //And Add the opposite items
            teamTrades[_teamIndexTakingFrom].TeamsIngredients.Add(_ingIfrom);
            //Update both trading lists
            UpdateTeamTradeLists(_teamIndexTheGivingTo);
            UpdateNeedDisplayForTeam(_teamIndexTheGivingTo);
            UpdateOfferDisplayForTeam(_teamIndexTheGivingTo);
            UpdateTeamTradeLists(_teamIndexTakingFrom);
            UpdateNeedDisplayForTeam(_teamIndexTakingFrom);
            UpdateOfferDisplayForTeam(_teamIndexTakingFrom);
            transactionMessage = "<color=green>" + teamSprites[_teamIndexTheGivingTo].name + " trades " + _ingIfrom.ToString() + " for " + _ingItaking.ToString() + ".<br>" + teamSprites[_teamIndexTakingFrom].name + " trades " + _ingItaking.ToString() + " for " + _ingIfrom.ToString() + ".";
        }
        // Both selections are cleared whatever the result, so the next press starts a new pair.
        pressedTradeButtons[0].Reset();
        pressedTradeButtons[1].Reset();
        pressedTradeButtons[0] = null;
        pressedTradeButtons[1] = null;
        print(transactionMessage);
        // A win replaces the trade message with the celebration.
        if (!CheckIfWeHaveAWinner())
        {
            tradingMessenger.DisplayMessage(transactionMessage);
        }
    }

    /// <summary>
    /// With several winners at once, all are named, but only the first winner's character is shown
    /// in the celebration.
    /// </summary>
    private bool CheckIfWeHaveAWinner()
    {
        if (winners.Count > 0)
        {
            if (winners.Count == 1)
            {
                transactionMessage = "Well done " + teamSprites[winners[0]].name + " you gathered the ingredients for the " + transform.GetChild(1).GetChild(selectedRecipeIndex[winners[0]]).name + " recipe.";
            }
            else
            {
                transactionMessage = "Well done! ";
                for (int i = 0; i < winners.Count; i++)
                {
                    transactionMessage += teamSprites[winners[i]].name + " you gathered the ingredients for the " + transform.GetChild(1).GetChild(selectedRecipeIndex[winners[i]]).name + " recipe. ";
                }
            }
            CelebrationManager _celebrations = FindFirstObjectByType<CelebrationManager>();
            _celebrations.SetCharacter(teamSprites[winners[0]].name);
            _celebrations.BeginCelebration(transactionMessage);
            return true;
        }
        return false;
    }

    //Lets a team go back and change its recipe, by clicking on its own Needs panel.
    public void ChangeShopingList(Transform buttonTransform)
    {
        // The button's parent order gives the team, matching the panel order under child 2.
        int _myIndex = buttonTransform.parent.GetSiblingIndex();
        playersNameTMP.transform.GetChild(0).GetComponent<TMP_Text>().text = " select the recipe you want to complete.";
        playersNameTMP.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        playersNameTMP.transform.GetChild(0).GetChild(0).GetComponent<RawImage>().texture = teamSprites[_myIndex].texture;
        index = _myIndex;
        ShowTheShopingLists();
        TradeTables.SetActive(false);
        FreeItemButton.SetActive(false);
    }

    /// <summary>
    /// Gives every team one random ingredient it does not already hold.
    /// </summary>
    public void OfferEachTeamAnIngredient()
    {
        transactionMessage = string.Empty;
        for (int i=0; i< numberOfTeams; i++)
        {
            int _ranNum=0;
            do
            {
                // The upper bound is exclusive, so values 0 to 28 are drawn; the loop only ends if
                // the team lacks at least one of them.
                _ranNum = UnityEngine.Random.Range(0, 29);
            }
            while (teamTrades[i].TeamsIngredients.IndexOf((Ingredients)(_ranNum)) != -1);
            
            teamTrades[i].TeamsIngredients.Add((Ingredients)(_ranNum));
            UpdateTeamTradeLists(i);
            UpdateNeedDisplayForTeam(i);
            UpdateOfferDisplayForTeam(i);
            transactionMessage += "<color=blue>" + teamSprites[i].name + " receives " + ((Ingredients)(_ranNum)).ToString() + " . ";
        }
        if (!CheckIfWeHaveAWinner())
        {
            tradingMessenger.DisplayMessage(transactionMessage);
            // The button hides once teams hold as many items as the seventeen offer buttons can
            // show.
            if(teamTrades[0].TeamsIngredients.Count >= numberOfGiveButtons)
            {
                FreeItemButton.SetActive(false);
            }
        }
    }
}
