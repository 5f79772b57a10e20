// Stand-in for TMPro.TMP_TextUtilities: hit tests against the text's last layout.
using UnityEngine;

namespace TMPro
{
    public static class TMP_TextUtilities
    {
        /// <summary>Index of the link under a screen point, or -1. Without a camera, world units are screen pixels (overlay canvas).</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            var t = text.rectTransform;
            var world = camera == null ? new Vector3(position.x, position.y, t.position.z) : camera.ScreenToWorldPoint(position);
            var p = t.InverseTransformPoint(world);
            var info = text.textInfo;
            for (int i = 0; i < info.linkCount; i++)
            {
                var link = info.linkInfo[i];
                for (int c = link.linkTextfirstCharacterIndex; c < link.linkTextfirstCharacterIndex + link.linkTextLength && c < info.characterCount; c++)
                {
                    var ch = info.characterInfo[c];
                    var line = info.lineInfo[ch.lineNumber];
                    if (p.x >= ch.bottomLeft.x && p.x <= ch.topRight.x && p.y >= line.descender && p.y <= line.ascender) return i;
                }
            }
            return -1;
        }
    }
}
