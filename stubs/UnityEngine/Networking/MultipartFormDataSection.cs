// Stand-in for UnityEngine.Networking.MultipartFormDataSection.
using System.Text;

namespace UnityEngine.Networking
{
    public class MultipartFormDataSection : IMultipartFormSection
    {
        /// <summary>
        /// The content type stays null here; Unity gives this section a UTF-8 text/plain content
        /// type.
        /// </summary>
        public MultipartFormDataSection(string name, string data) : this(name, Encoding.UTF8.GetBytes(data ?? ""), null) { }
        public MultipartFormDataSection(string data) : this(null, data) { }
        public MultipartFormDataSection(byte[] data) : this(null, data, null) { }
        public MultipartFormDataSection(string name, byte[] data, string contentType) { sectionName = name; sectionData = data; this.contentType = contentType; }
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName => null;
        public string contentType { get; }
    }
}
