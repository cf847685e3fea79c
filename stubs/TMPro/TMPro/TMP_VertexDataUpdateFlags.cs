// Stand-in for TMPro.TMP_VertexDataUpdateFlags.
namespace TMPro
{
    public enum TMP_VertexDataUpdateFlags { Colors32 = 16 }
}
