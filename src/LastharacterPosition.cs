using TMPro;
using UnityEngine;

public class LastharacterPosition : MonoBehaviour
{
    public int line;
    public RectTransform myRect;
    public TMP_Text myText;
    public float offsetY = 3.45f;
    public float offsetX = 20;

    private void Update()
    {
        PlaceUIAfterLastCharacher(myText, myRect, offsetX, offsetY);
    }

    /// <summary>
    /// Counts are read before ForceMeshUpdate, so they come from the last render; with no character
    /// the UI is left where it is.
    /// </summary>
    private void PlaceUIAfterLastCharacher(TMP_Text theText, RectTransform UI, float OffsetX, float OffsetY)
    {

        int totalCharacterCount = theText.textInfo.characterCount;
        int totalLineCount = theText.textInfo.lineCount;
        theText.ForceMeshUpdate();
        if (totalCharacterCount == 0) return;
       
        Vector3 bottomRight = myText.textInfo.characterInfo[totalCharacterCount - 1].bottomRight;
        float myLineHeight = myText.textInfo.lineInfo[totalLineCount - 1].lineHeight;
        // Example: 3 lines of height 40 with offsetY 3.45 give y = -80 - 20 + 3.45 = -96.55.
        UI.anchoredPosition = new Vector3(bottomRight.x + OffsetX, -((totalLineCount - 1) * myLineHeight) - (myLineHeight / 2) + OffsetY, 0);
    }
}
