// Stand-in for UnityEngine.Networking.DownloadHandlerTexture: the response's image bytes as a texture.
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The flag is ignored here; in Unity false makes the texture unreadable from scripts.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                if (tex == null && isDone) { tex = new Texture2D(2, 2); tex.LoadImage(data); }
                return tex;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }
}
