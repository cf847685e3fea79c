using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// A Text whose &lt;a href=...&gt;label&lt;/a&gt; links show in the link color and report a click
    /// with the link's index, url and label.
    /// </summary>
    public class UIHyperlinkText : Text, IPointerClickHandler
    {
        public class HyperlinkInfo
        {
            public int LinkIndex;
            public string Url;
            public string Text;
        }

        private static readonly Regex LinkRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)(</a>)", RegexOptions.Singleline);

        private readonly List<HyperlinkInfo> links = new List<HyperlinkInfo>();
        private Action<HyperlinkInfo> clickCallback;
        private string linkColor = "#417BDA";
        private string rawText = "";

        public override string text
        {
            get => rawText;
            set
            {
                rawText = value ?? "";
                base.text = Build();
            }
        }

        public void RegisterClickCallback(Action<HyperlinkInfo> callback, string color)
        {
            clickCallback = callback;
            linkColor = color;
            base.text = Build();
        }

        public void SetInnerColor(Color color)
        {
            linkColor = "#" + ColorUtility.ToHtmlStringRGB(color);
            base.text = Build();
        }

        private string Build()
        {
            links.Clear();
            return LinkRegex.Replace(rawText, match =>
            {
                links.Add(new HyperlinkInfo { LinkIndex = links.Count, Url = match.Groups[1].Value.Trim('"', '\''), Text = match.Groups[2].Value });
                return "<color=" + linkColor + ">" + match.Groups[2].Value + "</color>";
            });
        }

        /// <summary>
        /// Nothing is laid out to hit-test, so a click on the text opens its first link.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (links.Count > 0)
                clickCallback?.Invoke(links[0]);
        }
    }
}
