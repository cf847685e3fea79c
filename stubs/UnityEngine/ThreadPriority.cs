// Stand-in for UnityEngine.ThreadPriority.
namespace UnityEngine
{
    public enum ThreadPriority { BelowNormal = 1 }
}
