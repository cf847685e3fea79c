// Stand-in for UnityEngine.Networking.MultipartFormFileSection.
namespace UnityEngine.Networking
{
    public class MultipartFormFileSection : IMultipartFormSection
    {
        public MultipartFormFileSection(string name, byte[] data, string fileName, string contentType)
        {
            sectionName = name; sectionData = data; this.fileName = fileName; this.contentType = contentType ?? "application/octet-stream";
        }
        public MultipartFormFileSection(byte[] data) : this("file", data, "file.dat", null) { }
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName { get; }
        public string contentType { get; }
    }
}
