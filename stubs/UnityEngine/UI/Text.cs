// Stand-in for UnityEngine.UI.Text: the text and its settings; the preferred size is measured with a plain
// metric (a wide character is one font size across, a narrow one half), as no font is rasterised.
using System;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] protected string m_Text = "";
        Font fontValue;

        public virtual string text
        {
            get => m_Text;
            set
            {
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
        /// <summary>
        /// Unset font yields Font.Default here; in Unity it stays null.
        /// </summary>
        public Font font { get => fontValue ??= Font.Default; set => fontValue = value; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        /// <summary>
        /// Always 1 here; Unity derives it from the canvas scale factor and, for non-dynamic fonts,
        /// the font's size.
        /// </summary>
        public float pixelsPerUnit => 1f;
        /// <summary>
        /// A new generator each call here, where Unity keeps one cached instance.
        /// </summary>
        public TextGenerator cachedTextGenerator => new TextGenerator(this);
        public override Texture mainTexture => font != null ? font.material.mainTexture : base.mainTexture;

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        public virtual float preferredWidth => Measure(float.PositiveInfinity).x;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight
            => Measure(horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : float.PositiveInfinity).y;
        public virtual int layoutPriority => 0;

        internal static string StripTags(string s, bool rich)
        {
            if (!rich || s.IndexOf('<') < 0) return s;
            return System.Text.RegularExpressions.Regex.Replace(s, "</?(b|i|size|color|material|quad)(=[^>]*)?>", "");
        }
        internal static float CharWidth(char c, int size) => c > 0x2E80 ? size : size * 0.5f;

        /// <summary>The size the text takes, wrapped at the given width.</summary>
        internal Vector2 Measure(float wrapWidth)
        {
            string s = StripTags(m_Text ?? "", supportRichText);
            float lineHeight = fontSize * lineSpacing, width = 0f, x = 0f;
            int lines = 1;
            foreach (char c in s)
            {
                if (c == '\n') { lines++; width = Math.Max(width, x); x = 0f; continue; }
                float w = CharWidth(c, fontSize);
                if (x + w > wrapWidth && x > 0f) { lines++; width = Math.Max(width, x); x = 0f; }
                x += w;
            }
            width = Math.Max(width, x);
            return new Vector2(width, s.Length == 0 ? 0f : lines * lineHeight);
        }
    }
}
