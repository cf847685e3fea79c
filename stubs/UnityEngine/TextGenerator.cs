// Stand-in for UnityEngine.TextGenerator: the lines and characters of a text, measured as UI.Text measures it.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class TextGenerator
    {
        readonly string text;
        readonly int size;
        public TextGenerator() { text = ""; size = 14; }
        internal TextGenerator(UI.Text t) { text = UI.Text.StripTags(t.text ?? "", t.supportRichText); size = t.fontSize; }
        public int characterCountVisible => text.Length;
        /// <summary>
        /// Counts only newline-separated lines and never wraps, unlike Unity, which also counts the
        /// lines that text wraps onto.
        /// </summary>
        public int lineCount => text.Split('\n').Length;
        public UICharInfo[] GetCharactersArray() => new List<UICharInfo>(characters).ToArray();
        public UILineInfo[] GetLinesArray()
        {
            var list = new List<UILineInfo>();
            int start = 0;
            float top = 0f;
            foreach (string line in text.Split('\n'))
            {
                list.Add(new UILineInfo { startCharIdx = start, height = size, topY = top, leading = 0f });
                start += line.Length + 1;
                top -= size;
            }
            return list.ToArray();
        }
        public IList<UICharInfo> characters
        {
            get
            {
                var list = new List<UICharInfo>();
                float x = 0f;
                foreach (char c in text)
                {
                    float w = UI.Text.CharWidth(c, size);
                    list.Add(new UICharInfo { cursorPos = new Vector2(x, 0f), charWidth = w });
                    x += w;
                }
                return list;
            }
        }
    }
}
