// Stand-in for UnityEngine.PlayMode.
namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0 }
}
