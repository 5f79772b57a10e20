using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;



 
public class ResizePanel : MonoBehaviour

{
    IEnumerator ResizePanelCoroutine;

    //Grab the input field transform component, the object you wish to resize and the transform itself so it can move along the destination coordinates
    public RectTransform PanelRect; 
    public RectTransform myRect;
    public Vector3 StartingMousePosition;
    public TMP_InputField InputField;

    //Set minimums for the size of the wanted inputfield, experimenting with smaller numbers might cause the object to break so keep it no less than 25.
    public float minWidth = 100;
    public float minHeight = 100;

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
        // Assumes mouseDown ran first; otherwise ResizePanelCoroutine is null.
        StopCoroutine(ResizePanelCoroutine);

        if(InputField != null)
        {
            InputField.Select();
            InputField.ActivateInputField();
        }
    }

    IEnumerator ResizePanel_coroutine()
    {
        Vector2 originalPanelSize = PanelRect.sizeDelta;

        while (true)
        {

            // Dragging right widens the panel, and dragging down increases its height because
            // screen y grows upward.
            Vector2 mouseDragVector = (Vector2)Input.mousePosition - (Vector2)StartingMousePosition;
            float calculateWidth = Mathf.Max(minWidth, originalPanelSize.x + mouseDragVector.x);
            float calculateHeight = Mathf.Max(minHeight, originalPanelSize.y - mouseDragVector.y);

            PanelRect.sizeDelta = new Vector2(calculateWidth, calculateHeight);
            // Keeps the handle at the panel's bottom-right corner, assuming a top-left anchored
            // panel.
            myRect.anchoredPosition = new Vector2(calculateWidth, -calculateHeight);
            yield return null;
        }
    }

}
