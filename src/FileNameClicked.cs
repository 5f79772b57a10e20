using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Handles button that sets InputField text to the file name clicked.
/// </summary>
public class FileNameClicked : MonoBehaviour, IPointerDownHandler
{
    public TMP_InputField myInput;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The file name is read from the first child's text, so that child must carry a TMP_Text.
        myInput.text = transform.GetChild(0).GetComponent<TMP_Text> ().text;
    }
}
