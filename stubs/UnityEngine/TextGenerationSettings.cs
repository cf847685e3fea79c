// Stand-in for UnityEngine.TextGenerationSettings.
namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
    }
}
