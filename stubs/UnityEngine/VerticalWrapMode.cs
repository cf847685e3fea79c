// Stand-in for UnityEngine.VerticalWrapMode.
namespace UnityEngine
{
    public enum VerticalWrapMode { Truncate, Overflow }
}
