// Stand-in for UnityEngine.TextGenerationSettings.
namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 pivot;
    }
}
