// Stand-in for UnityEngine.TextAnchor.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, MiddleLeft = 3, MiddleCenter, LowerLeft = 6, LowerCenter }
}
