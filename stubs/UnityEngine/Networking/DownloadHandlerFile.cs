// Stand-in for UnityEngine.Networking.DownloadHandlerFile: writes the response to a file.
using System.IO;

namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        FileStream file;
        public DownloadHandlerFile(string path) { this.path = path; }
        public DownloadHandlerFile(string path, bool append) { this.path = path; this.append = append; }
        readonly bool append;
        /// <summary>
        /// Only stored here, so the file stays after an abort; Unity deletes it on abort when this
        /// is true.
        /// </summary>
        public bool removeFileOnAbort { get; set; }

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            if (file == null)
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                file = new FileStream(path, append ? FileMode.Append : FileMode.Create);
            }
            file.Write(data, 0, dataLength);
            return true;
        }
        protected override void CompleteContent()
        {
            if (file == null) File.WriteAllBytes(path, new byte[0]);
            file?.Dispose();
            file = null;
        }
        protected override byte[] GetData() => null;
        public override void Dispose() { file?.Dispose(); file = null; }
    }
}
