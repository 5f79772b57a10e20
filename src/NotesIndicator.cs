/*
 * Swaps this object's Image sprite between a blank notes icon and a ticked one to show whether
 * notes exist, fetching the Image on each call.
 */
using UnityEngine;

public class NotesIndicator : MonoBehaviour
{

    public Sprite BlankNotes;
    public Sprite NotesTick;

    public void NoNotes()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = BlankNotes;
    }

    public void NotesAvailable()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = NotesTick;
    }
}
