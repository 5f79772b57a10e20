/*
 * Reports pointer presses, entries and exits on one word-search entry to the assigned
 * WordSearchManager. It passes its own text block, so the manager can tell which word was touched.
 * Each event makes exactly one manager call.
 */
using System.Security.Cryptography;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WordSearchComponent : MonoBehaviour,IPointerDownHandler,IPointerEnterHandler, IPointerExitHandler
{

    public WordSearchManager manager;
    public TMP_Text myTextBlock;
    

    public void OnPointerDown(PointerEventData eventData)//if the word is being clicked then report back to manager
    {
        manager.WordClicked(myTextBlock);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        manager.CursorEnteredWordList(myTextBlock);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        manager.CursorExitedWordList(myTextBlock);
    }

}
