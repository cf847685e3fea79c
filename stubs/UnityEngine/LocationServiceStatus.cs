// Stand-in for UnityEngine.LocationServiceStatus.
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
}
