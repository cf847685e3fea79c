// Stand-in for UnityEngine.Networking.DownloadHandlerBuffer: keeps the response in memory.
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
