// Stand-in for UnityEngine.Mesh: vertex data kept as set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = Array.Empty<Vector3>();
        public int[] triangles { get; set; } = Array.Empty<int>();
        public Vector2[] uv { get; set; } = Array.Empty<Vector2>();
        public Color[] colors { get; set; } = Array.Empty<Color>();
        public void Clear() { vertices = Array.Empty<Vector3>(); triangles = Array.Empty<int>(); uv = Array.Empty<Vector2>(); colors = Array.Empty<Color>(); }
        public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
        /// <summary>
        /// Topology, submesh and bounds are ignored here and the indices replace triangles; Unity
        /// keeps indices per submesh with their topology.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds) => triangles = indices;
        public void UploadMeshData(bool markNoLongerReadable) { }
    }
}
