// Stand-in for UnityEngine.Networking.DownloadHandlerAudioClip: the response as an audio clip (not decoded).
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        readonly string url;
        public DownloadHandlerAudioClip(string url, AudioType audioType) { this.url = url; }
        public DownloadHandlerAudioClip(System.Uri uri, AudioType audioType) { url = uri.ToString(); }
        /// <summary>
        /// Gives an empty clip of zero samples; Unity decodes the downloaded audio into the clip.
        /// </summary>
        public AudioClip audioClip => isDone ? AudioClip.Create(System.IO.Path.GetFileNameWithoutExtension(url), 0, 1, 44100, false) : null;
        public static AudioClip GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip;
    }
}
