/*
 * A lesson link that recolours on hover. On press it stores its environment and lesson index in
 * SceneDetails, then asks GameMaster to load linkedScenePath.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ContentsLinkButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int index = -1;
    MaskableGraphic myImage;
    public string linkedScenePath;
    public Enviroment enviromentType;

    Color restingColor = new Color(0.92f, 0.94f, 0.84f, 1);
    Color hoverColor = new Color(0.37f, 0.9f, 0.42f, 1);

    /// <summary>
    /// Private and never changed, so Awake always replaces restingColor with the graphic's own
    /// colour.
    /// </summary>
    bool useMyStartingColor = true;

    public void Awake()
    {
        myImage = GetComponent<MaskableGraphic>();

        if(useMyStartingColor)
        {
            restingColor = myImage.color;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Both static values are set before the load call, so they are in place when the load
        // starts.
        SceneDetails.Enviroment = enviromentType;
        GameMaster myGm = FindFirstObjectByType<GameMaster>();
        SceneDetails.LastSelectedLesson = index;
        myGm.LoadSceneByPath(linkedScenePath);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        myImage.color = hoverColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        myImage.color = restingColor;
    }
}
