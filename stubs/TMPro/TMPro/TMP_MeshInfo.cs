// Stand-in for TMPro.TMP_MeshInfo.
using UnityEngine;

namespace TMPro
{
    public struct TMP_MeshInfo
    {
        public Mesh mesh;
        public int vertexCount;
        public Vector3[] vertices;
        public Color32[] colors32;
        public Vector2[] uvs0;

        public TMP_MeshInfo(int characters)
        {
            mesh = new Mesh();
            vertexCount = characters * 4;
            vertices = new Vector3[vertexCount];
            colors32 = new Color32[vertexCount];
            uvs0 = new Vector2[vertexCount];
            for (int i = 0; i < vertexCount; i++) colors32[i] = new Color32(255, 255, 255, 255);
        }
    }
}
