/*
 * Lets the player mark crossword answers by pressing on the grid. A press snaps the pointer to a
 * 35-unit cell, spawns a highlight there and records it in Areas, and a coroutine then polls the
 * pointer for as long as isMouseDown stays true. OnPointerUp clears that flag, which ends the
 * polling.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class CrosswordLogic : MonoBehaviour , IPointerDownHandler, IPointerUpHandler, IDragHandler
{

    public List<GameObject> Areas = new List<GameObject>();
    public GameObject HighlightedAreaPrefab;
    public Transform HighLightAreasContainer;
    public Transform CrosswordTransform;
    public bool isMouseDown;
    public Vector2 StartingPoint;
    public int ID;
    public float distance;
    public Vector2 Center;

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), Input.mousePosition, null, out localPoint);

        var newHighLight = Instantiate(HighlightedAreaPrefab, HighLightAreasContainer);

        // The float is cast before the division, so both steps truncate toward zero: a local point
        // (80, -40) gives i = 2 and j = -1, and so StartingPoint (70, -35).
        int i = (int)localPoint.x / 35;
        int j = (int)localPoint.y / 35;

        StartingPoint = new Vector2(i * 35, j * 35);

        newHighLight.GetComponent<RectTransform>().anchoredPosition = StartingPoint;

        // Rows run downward with negative j, so this is a row-major index into a grid ten cells
        // wide; the example above gives 2 + 10 = 12.
        int charIndex = i - 10 * j;

        Areas.Add(newHighLight);
        ID = Areas.Count - 1;

        // A top-left pivot makes the highlight extend from the snapped corner.
        Areas[ID].GetComponent<RectTransform>().pivot = new Vector2(0, 1);

        Center = newHighLight.GetComponent<RectTransform>().anchoredPosition;

        char nextChar = CrosswordTransform.GetChild(charIndex).GetComponent<TMP_Text>().text[0];

        isMouseDown = true;
        StartCoroutine(TrackHighLight());
       
    }

    IEnumerator TrackHighLight()
    {
        while (isMouseDown)
        {
            
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.GetComponent<RectTransform>(), Input.mousePosition, null, out localPoint);

            yield return new WaitForSeconds(0.5f);
           
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        isMouseDown = false;
    }



    public void OnDrag(PointerEventData eventData)
    {
        
    }
}
