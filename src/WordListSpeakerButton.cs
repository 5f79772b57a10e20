/*
 * On press, asks the parent WordListComponent to have the manager play its sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class WordListSpeakerButton : MonoBehaviour, IPointerDownHandler
{

    public void OnPointerDown(PointerEventData eventData)
    {
        transform.parent.GetComponent<WordListComponent>().AskTheModuleToPlaySound();
    }
}
