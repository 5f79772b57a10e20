/*
 * A label-swapping puzzle: the player clicks two labels to exchange their texts and IDs, and wins
 * when every card's ID matches its place. firstCard holds the pending selection between clicks.
 * The second click swaps the two cards, clears both selections, plays a random swoosh and checks
 * for a win. Winning shows a dimmed end image, slides in the hand and the reset button, and plays
 * the victory sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwitchLabels_Game : MonoBehaviour
{
    [SerializeField] private SwitchableLabel firstCard, secondCard;
    [SerializeField] private GameObject imageEndGame, handWithPhone, ResetButton;

    public List<SwitchableLabel> cards = new List<SwitchableLabel>();
    public AudioClip[] swoshSounds;
    public AudioClip VictorySound;

    /// <summary>
    /// The first click selects and highlights a label, clicking the same label again cancels, and
    /// any other label completes the swap.
    /// </summary>
    internal void LabelClicked(SwitchableLabel switchableLabel)
    {
        if (firstCard == null)
        {
            firstCard = switchableLabel;
            firstCard.FillColorText();
            return;
        }
        else
        {
            if(switchableLabel == firstCard)
            {
                ResetFirstCard();
                return;
            }

            secondCard = switchableLabel;
            // IDs are swapped before texts because ChangeTexts ends with ResetCards, which sets
            // both card fields to null.
            ChangeIDs();
            ChangeTexts();
            // Random.Range with ints excludes the upper bound, so any swoosh in the array can be
            // picked.
            SoundManager_static.PlaySound(swoshSounds[Random.Range(0, swoshSounds.Length)]);
            CheckIfAllLabelsAreCorrect();
        }
    }

    void ChangeIDs()
    {
        int tempInt = firstCard.cardID;
        firstCard.cardID = secondCard.cardID;
        secondCard.cardID = tempInt;

    }

    void ChangeTexts()
    {
        string temp = firstCard.cardText.text;
        firstCard.cardText.text = secondCard.cardText.text;
        secondCard.cardText.text = temp;

        ResetCards();
    }

    void CheckIfAllLabelsAreCorrect()
    {
        bool allCorrect = true;
        for (int i = 0; i < cards.Count; i++)
        {
            print(cards[i].cardID);
            print(cards[i].transform.GetSiblingIndex() + 1);
            // IDs are 1-based and the sibling index is 0-based, so the first child needs cardID 1;
            // the loop stops at the first mismatch.
            if (cards[i].cardID != cards[i].transform.GetSiblingIndex() + 1)
            {
                allCorrect = false;
                break;
            }
        }

        if (allCorrect)
        {
            GameEnds();
        }
    }

    void GameEnds()
    {
        EnablePanelAndSetTHeAlphaValueToZeroPointForty();
        AnimateHand();
        SoundManager_static.PlaySound(VictorySound);
    }

    void AnimateHand()
    {

        handWithPhone.SetActive(true);
        ResetButton.SetActive(true);
        LeanTween.moveY(handWithPhone, -70, 1f).setEaseOutCubic();
    }

    void EnablePanelAndSetTHeAlphaValueToZeroPointForty()
    {

        imageEndGame.SetActive(true);
        // White at 40 percent opacity, so the game stays visible behind the end image.
        imageEndGame.GetComponent<RawImage>().color = new Color(1, 1, 1, 0.4f);
    }

    void ResetCards()
    {
        firstCard.ResetColor();
        firstCard = null;

        secondCard.ResetColor();
        secondCard = null;

    }

    /// <summary>
    /// Cancels a pending first selection if there is one, and otherwise does nothing.
    /// </summary>
    public void ResetFirstCard()
    {
        if (firstCard!=null)
        {
            firstCard.ResetColor();
            firstCard = null;


        }
    }

 
}
