/*
 * Shows and hides the control children of one whiteboard text box, at indices 1 to 4. On selection
 * it makes this box the one the shared DrawTextController edits. Awake resolves
 * WhiteboardInteraction from the GameMaster-tagged object and replaces any values set in the
 * inspector, so it must run before SelectedItem.
 */
using TMPro;
using UnityEngine;

public class DeactivateTextPanelContols : MonoBehaviour
{
    public GameMaster gameMaster;
    public WhiteboardInteraction whiteboardInteraction;

    public void Deactivate()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(4).gameObject.SetActive(false);
    }


    public void Awake()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
    }

    public void DeSelect()
    {
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
    }

    public void Activate()
    {
        transform.GetChild(4).gameObject.SetActive(true);
    }

    public void SelectedItem()
    {
        whiteboardInteraction.DeselectAll();
        whiteboardInteraction.DeactivateAllTextBoxAssistants();
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(4).gameObject.SetActive(true);
        // Registers this box and the third secondary panel as the open text panel, then clears the
        // mouse button's selection.
        whiteboardInteraction.SelectedTextPanel=gameObject;
        whiteboardInteraction.LastPanelOpened = whiteboardInteraction.SecondaryPanels[2];
        whiteboardInteraction.DeselectTheMouseButton();
        
        DrawTextController textController = GameObject.FindGameObjectWithTag("DrawTextController").GetComponent<DrawTextController>();
        // Points the DrawTextController found by tag at this box's TMP_Text on child 0 and its
        // input field on child 1.
        textController.myText = transform.GetChild(0).GetComponent<TMP_Text>();
        textController.myInput = transform.GetChild(1).GetComponent<TMP_InputField>();
    }
}
