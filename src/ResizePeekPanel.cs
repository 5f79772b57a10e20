using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;


//This script is used to resize the peek panel, following the mouse while the button is held.
public class ResizePeekPanel : MonoBehaviour

{
    IEnumerator ResizePanelCoroutine;

    //Grab the panel to resize and the handle transform itself so it can move along the destination coordinates
    public RectTransform PanelRect; 
    public RectTransform myRect;
    public Vector3 StartingMousePosition;
    public PeekCoverScreen peekCoverScreen;

    //Grab the starting position of the mouse
    public void mouseDown()

    {
        StartingMousePosition = Input.mousePosition;
        ResizePanelCoroutine = ResizePanel_coroutine();
        StartCoroutine(ResizePanelCoroutine);
    }
    //Stop resizing when the player has released the mouse's left click
    public void MouseUp()
    {
        // Assumes mouseDown ran first, so that ResizePanelCoroutine exists.
        StopCoroutine(ResizePanelCoroutine);
        //Make the hiding area solid so that players can't cheat
        peekCoverScreen.MakeHidingAreaSolid();
        // Hides the orange highlight that is shown while dragging.
        transform.parent.GetComponent<Image>().color = Color.clear;
    }

    IEnumerator ResizePanel_coroutine()

    {
        //Let's players see where they are peeking at. This shouldn't really matter since they'll notice the pretty holes.
        peekCoverScreen.MakeHidingAreaSeeThrough();
        transform.parent.GetComponent<Image>().color = new Color(0.95f, 0.5f, 0.05f, 0.5f);
        while (true)
        {
            peekCoverScreen.CoverNonPeekArea();
            transform.position = Input.mousePosition;
            // The panel size follows the handle's anchored offset, with y negated because the
            // handle moves downward into negative values.
            PanelRect.sizeDelta = new Vector2(myRect.anchoredPosition.x, -myRect.anchoredPosition.y);
            yield return null;
        }

    }

}
