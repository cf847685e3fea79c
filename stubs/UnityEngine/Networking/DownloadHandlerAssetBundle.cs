// Stand-in for UnityEngine.Networking.DownloadHandlerAssetBundle: the response as an asset bundle of placeholders.
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string url;
        public DownloadHandlerAssetBundle(string url, uint crc) { this.url = url; }
    }
}
