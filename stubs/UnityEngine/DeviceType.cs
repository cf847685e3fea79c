// Stand-in for UnityEngine.DeviceType.
namespace UnityEngine
{
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
}
