/*
 * Runs a fair shopping game with two budgets: totalPoints, 50 pounds, and totalTime, 180 minutes.
 * Each ButtonData is one market whose buy buttons are matched by index to costs, closeButtons,
 * isPurchased and check_Icons. A market's time is charged once, on its first purchase, and given
 * back only when all its purchases are undone. StartGame opens the markets that hold no purchases
 * and wires the buy and undo listeners. ApplyCostAndTime and RestoreCostAndTime then move each
 * item between bought and not bought. Both refresh the labels and lock or unlock buy buttons as
 * the budgets run out or come back.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class NORBEDOR_FunAtTheFair_Manager : MonoBehaviour
{
    [System.Serializable]
    public class ButtonData
    {
        public List<Button> buttons;
        public List<float> costs;
        public List<Button> closeButtons;
        public List<bool> isPurchased = new List<bool>();
        public List<Image> check_Icons = new List<Image>();

        /// <summary>
        /// In the same minute units as totalTime, which UpdateText shows as hours and minutes.
        /// </summary>
        public float time;
        /// <summary>
        /// True while this market's time is subtracted from totalTime.
        /// </summary>
        public bool timeDeducted=false;

        public GameObject Market;

        /// <summary>
        /// Fills only empty lists with count default entries (false or null). A list that already
        /// has entries is kept at whatever length it has.
        /// </summary>
        public void Initialize(int count)
        {
            if (isPurchased == null || isPurchased.Count == 0)
            {
                isPurchased = new List<bool>(new bool[count]);
            }

            if (check_Icons == null || check_Icons.Count == 0)
            {
                check_Icons = new List<Image>(new Image[count]);
            }
        }
    }

    [SerializeField]
    private List<ButtonData> activatedButtonsSpots = new List<ButtonData>();
 
    [SerializeField]
    private Button ButtonbtnAtTheFairStarGame;
    [SerializeField]
    private GameObject IntroGame;
    [SerializeField]
    private TMP_Text costText;
    [SerializeField]
    private TMP_Text timeText;

    [SerializeField]
    private GameObject purchaseText;

    private float totalPoints = 50; 
    /// <summary>
    /// 180 minutes, shown as "3 Hours and 0 Minutes".
    /// </summary>
    private float totalTime = 3*60;
    /// <summary>
    /// Read from the same GameObject in Start and needed by StartGame.
    /// </summary>
    SAMaster saMaster;

    public void Awake()
    {
        SoundManager_static.PlayMusic(0);
    }

    private void Start()
    {
        saMaster = GetComponent<SAMaster>();
        if (ButtonbtnAtTheFairStarGame != null)
        {
            ButtonbtnAtTheFairStarGame.onClick.AddListener(StartGame);
        }
        UpdateText();
    }
 
    private void StartGame()
    {
        saMaster.RequestToPlaySASound(null);

        SoundManager_static.StopAudioFX();
        enableActivatedButtonsSpots();
        IntroGame.SetActive(false);
        purchaseText.SetActive(true);
        ButtonbtnAtTheFairStarGame.gameObject.SetActive(false);
    }
     
    private void enableActivatedButtonsSpots()
    {
        foreach (ButtonData buttonData in activatedButtonsSpots)
        {
            // A market that already holds a purchase is left as it is.
            if (buttonData.Market != null && !buttonData.isPurchased.Contains(true))
            {
                buttonData.Market.SetActive(true);
         
                if (buttonData.buttons != null && buttonData.buttons.Count > 0)
                {
                    buttonData.Initialize(buttonData.buttons.Count);

 
                    for (int i = 0; i < buttonData.buttons.Count; i++)
                    {
                        // Buttons with no matching cost stay as they are, with no listener.
                        if (i < buttonData.costs.Count)
                        {
                            Button currentButton = buttonData.buttons[i];
                            currentButton.gameObject.SetActive(true);

                            // The for variable is shared by every pass, so it is copied before the
                            // lambdas capture it.
                            int index = i;
                            // The cost is read from costs when the button is clicked, not when the
                            // listener is added.
                            currentButton.onClick.AddListener(() => ApplyCostAndTime(buttonData, buttonData.costs[index], index));

                            if (index < buttonData.closeButtons.Count && buttonData.closeButtons[index] != null)
                            {
                                buttonData.closeButtons[index].onClick.AddListener(() => RestoreCostAndTime(buttonData, index));
                            }
                        }
                    }
                }
            }
        }
    }

    private void ApplyCostAndTime(ButtonData buttonData, float cost, int index)
    {
        // Stops a second charge for an item that is already bought.
        if (buttonData.isPurchased[index]) return; 

 
        // The time check applies only when this market's time is not yet charged.
        if (totalPoints >= cost && (buttonData.timeDeducted || totalTime - buttonData.time >= 0))
        {
            // If this market's time of 60 is already charged, a second item leaves totalTime at
            // 120 instead of taking it to 60.
            totalPoints -= cost;

  
            if (!buttonData.timeDeducted)
            {
                totalTime -= buttonData.time;
                buttonData.timeDeducted = true; 
            }

            UpdateText();
            
            buttonData.isPurchased[index] = true;

            if (buttonData.check_Icons[index] != null)
            {
                buttonData.check_Icons[index].gameObject.SetActive(true);  
            }
 
            // Removing every listener here, and adding exactly one back in RestoreCostAndTime,
            // keeps listeners from piling up.
            buttonData.buttons[index].onClick.RemoveAllListeners();
            buttonData.buttons[index].gameObject.SetActive(false);  
 
            if (index < buttonData.closeButtons.Count && buttonData.closeButtons[index] != null)
            {
                buttonData.closeButtons[index].gameObject.SetActive(true);
            }

 
            // Either budget at zero locks every buy button in every market.
            if (totalTime <= 0 || totalPoints<=0)
            {
                DisableAllButtons();
            }
        }
        else
        {
            // Nothing changes when a budget is short.
            Debug.Log("Not");
        }
    }

    private void RestoreCostAndTime(ButtonData buttonData, int index)
    {
        if (buttonData.isPurchased[index])
        {
 
            totalPoints += buttonData.costs[index];

            buttonData.isPurchased[index] = false;

            if (index < buttonData.closeButtons.Count && buttonData.closeButtons[index] != null)
            {
                buttonData.closeButtons[index].gameObject.SetActive(false);
            }

 
            if (buttonData.check_Icons[index] != null)
            {
                buttonData.check_Icons[index].gameObject.SetActive(false);  
            }

            buttonData.buttons[index].gameObject.SetActive(true);  
            buttonData.buttons[index].interactable = true;


            // Needed again because the purchase removed all listeners from this button.
            buttonData.buttons[index].onClick.AddListener(() => ApplyCostAndTime(buttonData, buttonData.costs[index], index));
 
            // With two items bought, undoing one keeps the time charged; undoing the second
            // returns it.
            if (buttonData.isPurchased.All(p => !p) && buttonData.timeDeducted)
            {
                totalTime += buttonData.time;
                buttonData.timeDeducted = false; 
            }

            // Runs before UpdateText, which locks the buttons again if totalTime is still zero or
            // below.
            EnableAllButtonsIfPossible();
            UpdateText();
        }
    }

    private void UpdateText()
    {
        if (costText != null)
        {
            costText.text = string.Format("Pounds: {0}", totalPoints);  
        }

        if (timeText != null)
        {
            // totalTime 150 gives 2 hours and 30 minutes.
            int hours = Mathf.FloorToInt(totalTime / 60);
            int minutes = Mathf.FloorToInt(totalTime % 60);
            timeText.text = string.Format("Hours: {0} Hours and {1} Minutes", hours, minutes);


            // At zero or below the label is forced to zeros and every buy button is locked.
            if(totalTime<=0)
            {
                timeText.text = "Hours: 0 Hours and 0 Minutes";
                DisableAllButtons(); 
            } 
        }
    }

    private void DisableAllButtons()
    {
        foreach (ButtonData buttonData in activatedButtonsSpots)
        {
            if (buttonData.buttons != null)
            {
                foreach (Button button in buttonData.buttons)
                {
                    if (button != null)
                    {
                        button.interactable = false; 
                    }
                }
            }
        }
    }

    private void EnableAllButtonsIfPossible()
    {
        // Both budgets must be above zero; otherwise every button keeps its current state.
        if (totalPoints > 0 && totalTime > 0)
        {
            foreach (ButtonData buttonData in activatedButtonsSpots)
            {
                if (buttonData.buttons != null)
                {
                    foreach (Button button in buttonData.buttons)
                    {
                        if (button != null)
                        {
                            // IndexOf finds the first match, so a button listed twice uses the
                            // cost at its first index.
                            int index = buttonData.buttons.IndexOf(button);
                            // Buttons with a cost of zero or below, or with no cost entry, are not
                            // turned back on here.
                            if (index < buttonData.costs.Count && buttonData.costs[index] > 0)
                            {
                                button.interactable = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
