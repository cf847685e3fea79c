// Stand-in for UnityEngine.UILineInfo.
namespace UnityEngine
{
    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }
}
