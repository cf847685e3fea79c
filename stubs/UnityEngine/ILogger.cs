// Stand-in for UnityEngine.ILogger: the switch the code flips on Debug.unityLogger.
namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }
}
