/*
 * Highlights one line of a TextMeshPro text while the pointer is over a matching hit box. The
 * box's sibling index picks the line, the box is tinted, and colour tags are wrapped around that
 * line's visible characters. Leaving the box clears the tint and strips the tags again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CrystalTextController : MonoBehaviour
{
    TextAnimationWithCursor textAnimationWithCursor;
    TMP_Text myText;

    Color normalColor = new Color(0f, 0.232f, 4f, 1f);
    Color highlightedColor = new Color(0.159f, 0.289f, 0.688f, 1f);

    public void Awake()
    {
        textAnimationWithCursor = GetComponent<TextAnimationWithCursor>();
        myText = GetComponent<TMP_Text>();
    }

    internal void MouseInsideHitBox(Image _hitBoxImage)
    {
        _hitBoxImage.color = highlightedColor;        
        int imgIndex = _hitBoxImage.transform.GetSiblingIndex();
        AddColorTags(imgIndex);
    }

    internal void MouseOutsideHitBox(Image _hitBoxImage)
    {
        _hitBoxImage.color = Color.clear;
        RemoveColorTags();
    }

    void AddColorTags(int _boxIndex)
    {
        int start = 0;
        int end = 0;
        // Leaves the text alone when the box index is past the last laid-out line.
        if (myText.textInfo.lineCount <= _boxIndex)
            return;
        // After the loop, start holds the first visible character of line _boxIndex, or 0 for the
        // first line. A failed lookup returns early and leaves the text untouched.
        for (int i = 0; i < _boxIndex; i++)
        {
            try
            {
                start = myText.textInfo.lineInfo[i + 1].firstVisibleCharacterIndex;
            }
            catch { return; }

        }
        end = myText.textInfo.lineInfo[_boxIndex].lastVisibleCharacterIndex+1;
        print(start);

        // The closing tag goes in first so the earlier start position stays valid: a line spanning
        // characters 12 to 20 gets "</color>" at 21, then the opening tag at 12.
        myText.text = myText.text.Insert(end, "</color>");
        myText.text = myText.text.Insert(start, "<color=#294AAF>");

    }

    void RemoveColorTags()
    {
        myText.text = myText.text.Replace("</color>", string.Empty).Replace("<color=#294AAF>", string.Empty);
    }

}
