/*
 * Quiz answer button: hovering swaps to the selected sprite and plays a sound, leaving restores
 * the normal sprite, and pressing sends the button's sibling index as the answer. quizGrammar is
 * used when assigned, otherwise quizGame. Events whose raycast hits an object named "DelayBar+"
 * are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(HandCursorUI))]
public class QuizButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{

    public Sprite normal;
    public Sprite selected;
    Image buttonImage;

    public QuizGrammarGame quizGrammar;
    public QuizGameMultiplayer quizGame;

    public void Awake()
    {
        // Child 0 must hold the Image whose sprite is swapped.
        buttonImage = this.transform.GetChild(0).GetComponent<Image>();
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject.name != "DelayBar+")
        {
            if (quizGrammar)
            {
                // Sibling index is the answer index, so the third child answers 2.
                quizGrammar.AnswerGiven(this.transform.GetSiblingIndex());
                buttonImage.sprite = normal;
            }
            else
            {
                quizGame.AnswerGiven(this.transform.GetSiblingIndex());
                buttonImage.sprite = normal;
            }

        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (quizGrammar)
        {
            if (eventData.pointerCurrentRaycast.gameObject.name != "DelayBar+")
            {
                buttonImage.sprite = selected;
                quizGrammar.PlaySelectedSound();
            }
        }
        else
        {
            if (eventData.pointerCurrentRaycast.gameObject.name != "DelayBar+")
            {
                buttonImage.sprite = selected;
                quizGame.PlaySelectedSound();
            }
        }
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Unlike enter and down, exit checks for null because the pointer can leave onto nothing.
        if (eventData.pointerCurrentRaycast.gameObject != null)
        {
            if (eventData.pointerCurrentRaycast.gameObject.name != "DelayBar+")
            {
                buttonImage.sprite = normal;
            }
        }

    }
}
