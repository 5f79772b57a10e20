// Stand-in for TMPro.TMP_TextInfo and its per-character, per-line and per-link records: the result of the last text layout.
using System;
using System.Text;
using UnityEngine;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        public int characterCount, spaceCount, lineCount, linkCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[8];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[2];
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
        public TMP_TextInfo() { }
        public TMP_TextInfo(TMP_Text textComponent) { this.textComponent = textComponent; }

        /// <summary>Grows an array (it never shrinks, as in TMP) and clears the entries past the used count.</summary>
        internal static void Fit<T>(ref T[] array, int count)
        {
            if (array.Length < count) Array.Resize(ref array, Math.Max(count, array.Length * 2));
            Array.Clear(array, count, array.Length - count);
        }
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        /// <summary>Index of the character in the source text (tags included) and how many source chars it stands for.</summary>
        public int index, stringLength;
        public int lineNumber;
        public bool isVisible;
        public float pointSize, xAdvance, ascender, descender, baseLine;
        public Vector3 origin, bottomLeft, topLeft, topRight, bottomRight;
    }

    public struct TMP_LineInfo
    {
        public int characterCount, visibleCharacterCount, spaceCount;
        public int firstCharacterIndex, firstVisibleCharacterIndex, lastCharacterIndex, lastVisibleCharacterIndex;
        public float length, lineHeight, ascender, baseline, descender, width;
    }

    public struct TMP_LinkInfo
    {
        public TMP_Text textComponent;
        public int linkIdFirstCharacterIndex, linkIdLength, linkTextfirstCharacterIndex, linkTextLength;
        internal string linkID;
        public string GetLinkID() => linkID ?? "";
        public string GetLinkText()
        {
            var sb = new StringBuilder();
            var info = textComponent?.textInfo;
            if (info != null)
                for (int i = linkTextfirstCharacterIndex; i < linkTextfirstCharacterIndex + linkTextLength && i < info.characterCount; i++)
                    sb.Append(info.characterInfo[i].character);
            return sb.ToString();
        }
    }
}
