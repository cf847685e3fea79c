// Stand-in for TMPro.TMP_LinkInfo.
namespace TMPro
{
    /// <summary>
    /// A class here, where TextMeshPro's TMP_LinkInfo is a struct that is copied on read.
    /// </summary>
    public class TMP_LinkInfo
    {
        public string linkId;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        public string GetLinkID() => linkId;
    }
}
