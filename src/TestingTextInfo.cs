/*
 * Shows the hovered text's font size, font name and bold flag through assignTestingTextInfo, and
 * sends an empty string when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class TestingTextInfo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Hidden from the inspector, so it must be set from code before any hover happens.
    /// </summary>
    [HideInInspector]
    public AssignTestingTextInfo assignTestingTextInfo;

    TMP_Text myTMP;

    private void Start()
    {
        myTMP = GetComponent<TMP_Text>();

        myTMP = null;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        // Fetched again on every hover, so the component is read fresh each time.
        myTMP = gameObject.GetComponent<TMP_Text>();


        // Each "\\" adds a single backslash between fields; masking with Bold prints "Bold" when
        // set and "Normal" otherwise.
        assignTestingTextInfo.DisplayTextInfo(
                        "Font Size: " + myTMP.fontSize.ToString() +
                                              "\\" +
                        "Font Name: " + myTMP.font.name +
        
                                              "\\" +
                        "Bold: " + (myTMP.fontStyle & FontStyles.Bold));

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        assignTestingTextInfo.DisplayTextInfo("");
    }
}
