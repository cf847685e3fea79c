using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Text whose &lt;a href=...&gt;label&lt;/a&gt; spans are links. OutputText shows the labels in the
    /// link colour, and a click on a label hands that link's HyperlinkInfo to the registered callback.
    /// </summary>
    public class UIHyperlinkText : Text, IPointerClickHandler
    {
        public class HyperlinkInfo
        {
            public int LinkIndex;
            public string Href;
            public string Text;
            //label position in the text as shown, tags removed
            public int StartIndex;
            public int EndIndex;
        }

        static readonly Regex LinkRegex = new Regex("<a href=\"?([^\">]*)\"?>(.*?)</a>", RegexOptions.Singleline);
        static readonly Regex TagRegex = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        Action<HyperlinkInfo> clickCallback;
        string linkColor;

        public string OutputText { get; private set; } = "";
        public readonly List<HyperlinkInfo> Links = new List<HyperlinkInfo>();

        public void RegisterClickCallback(Action<HyperlinkInfo> callback, string colorHex)
        {
            clickCallback = callback;
            linkColor = colorHex;
        }

        public void SetInnerColor(Color innerColor)
        {
            linkColor = "#" + ColorUtility.ToHtmlStringRGB(innerColor);
        }

        void ParseLinks()
        {
            Links.Clear();
            string raw = text ?? "";
            var output = new System.Text.StringBuilder();
            int last = 0, shown = 0;
            foreach (Match m in LinkRegex.Matches(raw))
            {
                string before = raw.Substring(last, m.Index - last);
                output.Append(before);
                shown += TagRegex.Replace(before, "").Length;
                string label = m.Groups[2].Value;
                int labelLength = TagRegex.Replace(label, "").Length;
                Links.Add(new HyperlinkInfo { LinkIndex = Links.Count, Href = m.Groups[1].Value, Text = label, StartIndex = shown, EndIndex = shown + labelLength });
                output.Append(string.IsNullOrEmpty(linkColor) ? label : "<color=" + linkColor + ">" + label + "</color>");
                shown += labelLength;
                last = m.Index + m.Length;
            }
            output.Append(raw.Substring(last));
            OutputText = output.ToString();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (clickCallback == null) return;
            ParseLinks();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out Vector2 lp);
            HyperlinkInfo link = LinkAt(lp);
            if (link != null) clickCallback(link);
        }

        /// <summary>
        /// The link under a point of the rect (local space), laid out from the rect's top left,
        /// one line per '\n', each character as wide as the text generator measures it.
        /// </summary>
        HyperlinkInfo LinkAt(Vector2 localPoint)
        {
            string shownText = TagRegex.Replace(OutputText, "");
            var settings = new TextGenerationSettings { fontSize = fontSize, lineSpacing = lineSpacing };
            Rect r = rectTransform.rect;
            float lineHeight = fontSize * lineSpacing;
            foreach (HyperlinkInfo link in Links)
            {
                int lineStart = link.StartIndex == 0 ? 0 : shownText.LastIndexOf('\n', link.StartIndex - 1) + 1;
                int line = shownText.Substring(0, lineStart).Split('\n').Length - 1;
                float x0 = r.xMin + cachedTextGenerator.GetPreferredWidth(shownText.Substring(lineStart, link.StartIndex - lineStart), settings);
                float x1 = x0 + cachedTextGenerator.GetPreferredWidth(shownText.Substring(link.StartIndex, link.EndIndex - link.StartIndex), settings);
                float y1 = r.yMax - line * lineHeight, y0 = y1 - lineHeight;
                if (localPoint.x >= x0 && localPoint.x <= x1 && localPoint.y >= y0 && localPoint.y <= y1) return link;
            }
            return null;
        }
    }
}
