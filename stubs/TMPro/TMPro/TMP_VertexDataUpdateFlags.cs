// Stand-in for TMPro.TMP_VertexDataUpdateFlags.
namespace TMPro
{
    public enum TMP_VertexDataUpdateFlags { None = 0, Vertices = 1, Uv0 = 2, Uv2 = 4, Uv4 = 8, Colors32 = 16, All = 255 }
}
