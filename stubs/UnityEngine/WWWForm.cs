// Stand-in for UnityEngine.WWWForm: form fields encoded as application/x-www-form-urlencoded (or multipart with files).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<Networking.IMultipartFormSection> sections = new List<Networking.IMultipartFormSection>();
        readonly byte[] boundary = Networking.UnityWebRequest.GenerateBoundary();
        bool hasFiles;

        public void AddField(string fieldName, string value) => sections.Add(new Networking.MultipartFormDataSection(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            hasFiles = true;
            sections.Add(new Networking.MultipartFormFileSection(fieldName, contents, fileName, mimeType));
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = hasFiles ? "multipart/form-data; boundary=\"" + Encoding.ASCII.GetString(boundary) + "\"" : "application/x-www-form-urlencoded"
        };
        public byte[] data
        {
            get
            {
                if (hasFiles) return Networking.UnityWebRequest.SerializeFormSections(sections, boundary);
                var sb = new StringBuilder();
                foreach (var s in sections)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(s.sectionName)).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(s.sectionData)));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
