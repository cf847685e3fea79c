// Stand-in for TMPro.TMP_CharacterInfo: one laid-out character of a text.
namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
        public bool isVisible;
        public int materialReferenceIndex;
        public int vertexIndex;
    }
}
