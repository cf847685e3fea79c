// Stand-in for TMPro.TMP_CharacterInfo.
using UnityEngine;

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
        public int index;
        public int lineNumber;
        public int materialReferenceIndex;
        public int vertexIndex;
        public bool isVisible;
        public float origin;
        public float xAdvance;
        public Vector3 bottomLeft;
        public Vector3 topRight;
    }
}
