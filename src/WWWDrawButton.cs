/*
 * A web-link button whose behaviour depends on the visible window. In Module, hovering enlarges
 * and highlights it, and pressing it opens its address and resets the sprite. In any other window,
 * pressing selects it as the whiteboard's web button, opens a whiteboard panel and passes its
 * address for editing. It can be dragged only while Painting is visible.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;


public class WWWDrawButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// Hover scale in Module: 1.14 gives a button 14% larger on each axis.
    /// </summary>
    public float multiplier = 1.14f;
    public Sprite normal;
    public Sprite highlighted;
    public GameMaster gameMaster;
    public WhiteboardInteraction whiteboardInteraction;
    //the prefix is not included
    public string WebAddressString = "www.";
    public string WebAddressURL;

    /// <summary>
    /// Set to inside on pointer down, and on pointer exit outside Module.
    /// </summary>
    public LastStateHand myLastState = LastStateHand.outside;


    public void Awake()
    {
        // Awake needs an object tagged GameMaster that carries both GameMaster and
        // WhiteboardInteraction.
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        whiteboardInteraction = gameMaster.GetComponent<WhiteboardInteraction>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Painting)
        {
            // The pointer delta since the last event is added straight to the world position, so
            // the button follows the pointer.
            transform.position += (Vector3)eventData.delta;
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        // In Module a press only opens the link and returns, skipping the whiteboard selection
        // below.
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module)
        {
            // The address opens as typed; one without a scheme gets "https://".
            WebAddressURL = WebAddressString.Contains("://") ? WebAddressString : "https://" + WebAddressString;

            Application.OpenURL(WebAddressURL);
            // Resets the sprite to normal, since the pointer-exit restore may not run after the
            // browser opens.
            DeActivate();
            return;
        }

        // Reached in every window other than Module, not only Painting.
        whiteboardInteraction.DeselectTheMouseButton();
        whiteboardInteraction.DeselectAll();

        myLastState = LastStateHand.inside;
        CursorControllerStatic.CursorToDragHand();

        // Registers this button as the selected web button before the panel opens and its address
        // field is filled.
        whiteboardInteraction.NewSelectedWebButton(this);

        whiteboardInteraction.OpenPanel(6, true);

        //update the web address in the tmpig in the windows
        whiteboardInteraction.UpdateTheWebAddressInWindow(WebAddressString);

        GetComponent<Image>().sprite = highlighted;
    }
    public void ChangeToGrab()
    {
        //make sure the pointer stays in the drag hand mode if we are in the painting mode
        if(VisibleWindowModel_static.VisibleWindow == VisibleWindows.Painting)
        {
            CursorControllerStatic.CursorToDragHand();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module)
        {
            CursorControllerStatic.CursorToFinger();

            transform.localScale = Vector3.one * multiplier;

            if (highlighted != null)
            {
                GetComponent<Image>().sprite = highlighted;
            }
        }
        else
        {
            CursorControllerStatic.CursorToDragHand();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Module)
        {
            transform.localScale = Vector3.one;

            if (normal != null)
            {
                GetComponent<Image>().sprite = normal;
            }
        }
        else
        {
            myLastState = LastStateHand.inside;
            CursorControllerStatic.CursorToDefault();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (VisibleWindowModel_static.VisibleWindow == VisibleWindows.Painting)
        {
            CursorControllerStatic.CursorToDragHand();

            GetComponent<Image>().sprite = highlighted;
        }
    }


    public void DeActivate()
    {
        GetComponent<Image>().sprite = normal;
    }
}
