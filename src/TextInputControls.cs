/*
 * Edits the text of a whiteboard item through an input field. A press selects the field and opens
 * panel 2, but only while the painting window is showing. Enter copies the typed text and hides
 * this object, while UpdateText copies it and leaves the object shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class TextInputControls : MonoBehaviour, IPointerDownHandler
{
    public TMP_Text myText;
    public TMP_InputField myInput;

    private GameMaster gameMaster;
    private WhiteboardInteraction whiteboardInteraction;

    public void EnterWasPressed()
    {
        myText.text = myInput.text ;
        gameObject.SetActive(false);
    }

    public void Awake()
    {
        // Finds the GameMaster object by tag and takes WhiteboardInteraction from that same
        // object.
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ReactivateInputField();
        whiteboardInteraction.OpenPanel(2, true);
    }

    public void ReactivateInputField()
    {
        // Looks GameMaster up again if it is still unset when this runs.
        if (gameMaster == null)
        {
            gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        }

        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Painting)
        {
            // Other whiteboard items are deselected so that only this item's parent stays
            // selected.
            whiteboardInteraction.DeselectAllButText(transform.parent.gameObject);

            myInput.Select();
            myInput.ActivateInputField();
            // Shows the parent's children at indexes 2 to 4, so the parent needs at least five
            // children.
            transform.parent.transform.GetChild(2).gameObject.SetActive(true);
            transform.parent.transform.GetChild(3).gameObject.SetActive(true);
            transform.parent.transform.GetChild(4).gameObject.SetActive(true);
        }

    }

    public void UpdateText()
    {
        myText.text = myInput.text;
    }

}
