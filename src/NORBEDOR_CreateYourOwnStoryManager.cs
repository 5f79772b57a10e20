/*
 * Plays a branching story made of cards. Each StepCards entry is stored in cardDictionary under
 * ids_cards, gets its button listeners and starts hidden. A normal choice shows the card named by
 * its targetCardIds entry and adds the departing card's informationCard to informationHistory. An
 * ending choice also adds that card's informationCard, then writes the whole history followed by
 * the story into the text under endingText's first child. currentCard lets only one card be
 * visible at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class NORBEDOR_CreateYourOwnStoryManager : MonoBehaviour
{
    [System.Serializable]
    public class StepCards
    {
        /// <summary>
        /// This is the key in cardDictionary. If two cards share an id, the later one replaces the
        /// earlier in the dictionary, but both still get their listeners.
        /// </summary>
        public int ids_cards; 
        public string informationCard;
        public GameObject cardContainer; 
        /// <summary>
        /// buttonCard, targetCardIds and isEndingButton are matched by index.
        /// </summary>
        public List<Button> buttonCard; 
        public List<int> targetCardIds; 
        public List<bool> isEndingButton; 
        public string story;

        public void InitializeButtons(NORBEDOR_CreateYourOwnStoryManager manager)
        {
            for (int i = 0; i < buttonCard.Count; i++)
            {
                // An ending flag wins over a target id. A button whose index is past both lists
                // gets no listener.
                if (i < isEndingButton.Count && isEndingButton[i]) 
                {
                    buttonCard[i].onClick.AddListener(() => manager.ShowEndingWithInfo(this));
                }
                else if (i < targetCardIds.Count)  
                {
                    // The for variable i is shared by every pass, so the id is copied first; a
                    // lambda reading targetCardIds[i] would see i's final value.
                    int targetId = targetCardIds[i];  
                    buttonCard[i].onClick.AddListener(() =>
                    {
                        manager.ShowCard(targetId);
                        // The text added is this card's information, the card being left, not the
                        // target card's.
                        manager.ShowInformation(this);
                    });
                }
            }
        }

        public void ShowCardUI()
        {
            if (cardContainer != null)
            {
                cardContainer.SetActive(true);
            }
        }

        public void HideCardUI()
        {
            if (cardContainer != null)
            {
                cardContainer.SetActive(false);
            }
        }   

        /// <summary>
        /// Needs the layout endingParent → first child → first grandchild holding a TMP_Text. The
        /// text becomes the history, a blank line, then story. The grandchild is activated even
        /// when it has no TMP_Text.
        /// </summary>
        public void MoveEndingTextToFirstChild(GameObject endingParent, string combinedInfoText)
        {
            if (endingParent.transform.childCount > 0)
            {
                Transform firstChild = endingParent.transform.GetChild(0);

                if (firstChild != null && firstChild.childCount > 0)
                {
                    TMP_Text endingText = firstChild.GetChild(0).GetComponent<TMP_Text>();

                    if (endingText != null)
                    {
                        string finalText = combinedInfoText + "\n\n" + story;
                        endingText.text = finalText;
                    }

                    firstChild.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
    }

    [SerializeField]
    private StepCards[] stepCards;

    private Dictionary<int, StepCards> cardDictionary; 
    private StepCards currentCard;

    [SerializeField]
    private GameObject endingText;
    [SerializeField]
    private GameObject informationPanel;
    [SerializeField]
    private GameObject startGame;

    [SerializeField]
    private GameObject theFisrtcard;

    /// <summary>
    /// Being private to this class, it only grows, by one entry for each choice and each ending,
    /// and is never cleared.
    /// </summary>
    private List<string> informationHistory = new List<string>();

    void Start()
    {
        InitializeCards();

        if (stepCards.Length > 0)
        {
            // Shows the first array entry, whatever its id.
            ShowCard(stepCards[0].ids_cards);
        }

        if (endingText != null)
        {
            endingText.SetActive(false);
        }
    }

    public void StartGame()
    {
        theFisrtcard.SetActive(false);
        informationPanel.SetActive(false); 
        startGame.SetActive(false);

    }

    void InitializeCards()
    {
        cardDictionary = new Dictionary<int, StepCards>();
        foreach (var card in stepCards)
        {
            cardDictionary[card.ids_cards] = card;
            card.InitializeButtons(this);
            card.HideCardUI();
        }
    }

    public void ShowCard(int cardId)
    {
        if (currentCard != null)
        {
            currentCard.HideCardUI();
        }
        // If the id is unknown, the old card is already hidden, so nothing is visible and
        // currentCard still points at that hidden card.
        if (cardDictionary.TryGetValue(cardId, out StepCards card))
        {
            card.ShowCardUI();
            currentCard = card;
        }
    }
    public void ShowEndingWithInfo(StepCards card)
    {
        ShowEnding(card.story, card.informationCard, card);
    }

    public void ShowEnding(string storyText, string infoText, StepCards card)
    {
        if (currentCard != null)
        {
            // Hides the card but keeps currentCard pointing at it.
            currentCard.HideCardUI(); 
        }

        if (endingText != null)
        {
            endingText.SetActive(true); 

            // When called from ShowEndingWithInfo this assigns the value the card already has.
            card.story = storyText; 

            informationHistory.Add(infoText);

            // A history of ["A", "B"] joins to "A\n\nB".
            string combinedInfoText = string.Join("\n\n", informationHistory);
            card.MoveEndingTextToFirstChild(endingText, combinedInfoText);
        }
    }

    public void ShowInformation(StepCards card)
    {
        // Writes into endingText without activating it, so the text is ready in the hidden panel
        // until an ending turns it on.
        if (endingText != null)
        {
            informationHistory.Add(card.informationCard);

            string combinedInfoText = string.Join("\n\n", informationHistory);
            // Together with the separator added in MoveEndingTextToFirstChild, this puts four
            // newlines before the story, against two after an ending.
            combinedInfoText += "\n" + "\n";

            card.MoveEndingTextToFirstChild(endingText, combinedInfoText);
        }
    }
}
