// Stand-in for TMPro.TMP_MeshInfo: the mesh of the characters that share one material.
using UnityEngine;

namespace TMPro
{
    public struct TMP_MeshInfo
    {
        public Mesh mesh;
        public Vector3[] vertices;
    }
}
