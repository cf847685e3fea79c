// Stand-in for UnityEngine.WWW: the older web request, carried by UnityWebRequest.
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url) : this(UnityWebRequest.Get(url)) { }
        public WWW(string url, WWWForm form) : this(UnityWebRequest.Post(url, form)) { }
        public WWW(string url, byte[] postData) : this(new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(postData))) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData)
        {
            foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
        }
        WWW(UnityWebRequest r) { request = r; this.url = r.url; r.SendWebRequest(); }

        public string url { get; }
        public override bool keepWaiting => !request.isDone;
        public string error => request.error;
        public string text => request.downloadHandler?.text;
        public byte[] bytes => request.downloadHandler?.data;
        public void Dispose() => request.Dispose();

        public static string EscapeURL(string s) => UnityWebRequest.EscapeURL(s);
    }
}
