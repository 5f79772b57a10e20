/*
 * Controls the child objects of one peek or hide tool panel on the whiteboard, reached by child
 * index. It tells the shared WhiteboardInteraction on the GameMaster object when the panel opens
 * or is selected, so Awake must resolve that reference before Activate or SelectedItem run.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeactivatePeekANDHidePanels : MonoBehaviour
{
    public GameMaster gameMaster;
    public WhiteboardInteraction whiteboardInteraction;


    public bool isHideComponent = true;

    public void Awake()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
    }

    public void Deactivate()
    {
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
        
        
        // Only when isHideComponent is false are raycast targets turned back on for the four
        // images under child 0, so that they take pointer input again.
        if (!isHideComponent)
        {
            transform.GetChild(0).GetChild(0).GetComponent<Image>().raycastTarget = true;
            transform.GetChild(0).GetChild(1).GetComponent<Image>().raycastTarget = true;
            transform.GetChild(0).GetChild(2).GetComponent<Image>().raycastTarget = true;
            transform.GetChild(0).GetChild(3).GetComponent<Image>().raycastTarget = true;
        }
    }

    public void DeSelect()
    {
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
    }

    public void Activate()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        whiteboardInteraction.CloseLastOpenPanel(false);
    }

    
    public void SelectedItem()
    {
        // Clears the other whiteboard selections and falls back to the plain mouse cursor with no
        // brush before showing this panel's children 1 to 3.
        whiteboardInteraction.DeselectAll();
        whiteboardInteraction.DeselectTheLastButtonSelection();
        whiteboardInteraction.whiteboardCursor = WhiteboardCursors.mouse;
        whiteboardInteraction.myDrawable.SetBrushToNothing();
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(true);
    }
}
