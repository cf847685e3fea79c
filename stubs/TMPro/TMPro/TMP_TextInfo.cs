// Stand-in for TextMeshPro's TMP_TextInfo: the characters of a text with a quad each (laid out with the plain
// metric of UI.Text), one mesh of those quads, and the <link> spans.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public int characterCount;
        public int spaceCount;
        public int wordCount;
        public int linkCount;
        public int lineCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo(0) };
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];

        static readonly Regex Tag = new Regex("<(/?)([a-zA-Z]+)(?:=\\\"?([^\\\">]*)\\\"?)?>");

        /// <summary>
        /// Lays glyphs out left to right with no wrapping, each as wide as UI.Text.CharWidth gives
        /// and each line fontSize high, unlike TextMeshPro, which uses font metrics and wraps to
        /// the rect.
        /// </summary>
        internal static TMP_TextInfo Parse(string text, bool rich, int fontSize)
        {
            var chars = new List<TMP_CharacterInfo>();
            var links = new List<TMP_LinkInfo>();
            TMP_LinkInfo open = null;
            int i = 0, lines = 1;
            float x = 0f, y = 0f;
            text ??= "";
            while (i < text.Length)
            {
                if (rich && text[i] == '<')
                {
                    Match m = Tag.Match(text, i);
                    if (m.Success && m.Index == i)
                    {
                        // Only link tags take effect; other tags are skipped without changing
                        // style or size, unlike TextMeshPro.
                        if (m.Groups[2].Value == "link")
                        {
                            if (m.Groups[1].Value == "") open = new TMP_LinkInfo { linkId = m.Groups[3].Value, linkTextfirstCharacterIndex = chars.Count };
                            else if (open != null) { open.linkTextLength = chars.Count - open.linkTextfirstCharacterIndex; links.Add(open); open = null; }
                        }
                        i += m.Length;
                        continue;
                    }
                }
                char c = text[i++];
                float w = UnityEngine.UI.Text.CharWidth(c, fontSize);
                bool visible = !char.IsWhiteSpace(c);
                chars.Add(new TMP_CharacterInfo
                {
                    character = c, index = i - 1, isVisible = visible, lineNumber = lines - 1, materialReferenceIndex = 0,
                    vertexIndex = chars.Count * 4, origin = x, xAdvance = x + w,
                    bottomLeft = new Vector3(x, y - fontSize), topRight = new Vector3(x + w, y)
                });
                if (c == '\n') { lines++; x = 0f; y -= fontSize; } else x += w;
            }
            var mesh = new TMP_MeshInfo(chars.Count);
            foreach (TMP_CharacterInfo ci in chars)
            {
                mesh.vertices[ci.vertexIndex] = ci.bottomLeft;
                mesh.vertices[ci.vertexIndex + 1] = new Vector3(ci.bottomLeft.x, ci.topRight.y);
                mesh.vertices[ci.vertexIndex + 2] = ci.topRight;
                mesh.vertices[ci.vertexIndex + 3] = new Vector3(ci.topRight.x, ci.bottomLeft.y);
            }
            int words = 0;
            bool inWord = false;
            foreach (TMP_CharacterInfo ci in chars)
            {
                bool letter = !char.IsWhiteSpace(ci.character);
                if (letter && !inWord) words++;
                inWord = letter;
            }
            // These arrays hold exactly the counted items; TextMeshPro's are often longer, so
            // readers should go by the counts.
            return new TMP_TextInfo
            {
                characterCount = chars.Count, characterInfo = chars.ToArray(), meshInfo = new[] { mesh }, linkInfo = links.ToArray(),
                linkCount = links.Count, lineCount = lines, wordCount = words, spaceCount = chars.FindAll(c => c.character == ' ').Count
            };
        }
    }
}
