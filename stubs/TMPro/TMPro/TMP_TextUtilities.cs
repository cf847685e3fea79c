// Stand-in for TMPro.TMP_TextUtilities.
using UnityEngine;

namespace TMPro
{
    public static class TMP_TextUtilities
    {
        /// <summary>The link whose characters contain the screen point, or -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            if (text == null || text.rectTransform == null) return -1;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(text.rectTransform, position, camera, out Vector2 local);
            TMP_TextInfo info = text.textInfo;
            for (int l = 0; l < info.linkCount; l++)
            {
                TMP_LinkInfo link = info.linkInfo[l];
                for (int c = link.linkTextfirstCharacterIndex; c < link.linkTextfirstCharacterIndex + link.linkTextLength && c < info.characterCount; c++)
                {
                    TMP_CharacterInfo ci = info.characterInfo[c];
                    if (local.x >= ci.bottomLeft.x && local.x <= ci.topRight.x && local.y >= ci.bottomLeft.y && local.y <= ci.topRight.y) return l;
                }
            }
            return -1;
        }
    }
}
