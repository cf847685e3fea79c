// Stand-in for UnityEngine.MeshTopology.
namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0 }
}
