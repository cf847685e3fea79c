// Stand-in for UnityEngine.LogType.
namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
}
