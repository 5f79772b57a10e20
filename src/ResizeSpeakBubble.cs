/*
 * Each frame sets the bubble's width to the text's preferred width plus 120, leaving its height
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResizeSpeakBubble : MonoBehaviour {

    public GameObject SpeakBubble;
    public TMP_Text TextInsideBubble;


    private void Update()
    {
        float preferedLenght = TextInsideBubble.preferredWidth;
        Vector2 currentLenght = SpeakBubble.GetComponent<RectTransform>().sizeDelta;

        // Text with a preferred width of 200 gives a bubble 320 wide.
        currentLenght.x = preferedLenght + 120F;

        SpeakBubble.GetComponent<RectTransform>().sizeDelta = currentLenght;
    }
}
