// Stand-in for UnityEngine.Networking.DownloadHandler: holds the bytes of a response as they arrive.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        readonly MemoryStream received = new MemoryStream();
        long expected = -1;
        internal long Received { get; private set; }
        internal float Progress => expected > 0 ? (float)Received / expected : 0f;

        public bool isDone { get; private set; }
        public byte[] data => GetData();
        public string text => GetText();

        internal void Begin(long contentLength) { expected = contentLength; ReceiveContentLengthHeader((ulong)Math.Max(0, contentLength)); }
        internal void Receive(byte[] buffer, int length) { Received += length; ReceiveData(buffer, length); }
        internal void Complete() { CompleteContent(); isDone = true; }

        protected virtual byte[] GetData() => received.ToArray();
        /// <summary>
        /// Always decodes as UTF-8, where Unity takes the charset from the Content-Type header when
        /// one is given.
        /// </summary>
        protected virtual string GetText()
        {
            byte[] bytes = GetData();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }
        protected virtual bool ReceiveData(byte[] data, int dataLength) { received.Write(data, 0, dataLength); return true; }
        protected virtual void ReceiveContentLengthHeader(ulong contentLength) { }
        protected virtual void CompleteContent() { }
        protected virtual float GetProgress() => Progress;
        public virtual void Dispose() { }
    }
}
