/*
 * Fakes a perspective tilt on a single-quad UI graphic by rebuilding its mesh as a strip of
 * columns or rows whose two long edges are stretched and shrunk in opposite directions. OnEnable
 * caches the Graphic and the starting rotation. Update watches the transform's Euler angles and
 * marks the vertices dirty when they change, which makes the UI rebuild call ModifyMesh.
 * ModifyMesh reads the angle stored by Update, not the live transform. A nonzero X angle distorts
 * the mesh horizontally; only when X is zero does a nonzero Y angle distort it vertically.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZUIImagePerspective : BaseMeshEffect
    {
        /// <summary>
        /// Scales sin(angle) into the fraction by which one edge widens and the other narrows; with
        /// 0.1, a 90-degree angle changes each edge by 10% of the span.
        /// </summary>
        [SerializeField]
        private float m_DeltaRate = 0.1f;
        /// <summary>
        /// Number of interior cuts: the quad becomes m_SplitCount + 1 strips built from
        /// m_SplitCount + 2 vertex pairs. Zero or less leaves the mesh untouched.
        /// </summary>
        [SerializeField]
        private int m_SplitCount = 8;
        /// <summary>
        /// Read only in the Y-angle branch: when set, it zeroes rightDelta, so the edge copied from
        /// stream vertex 0 keeps its span and only the vertex-2 edge narrows.
        /// </summary>
        [SerializeField]
        private bool m_Left = false;
        /// <summary>
        /// The mirror of m_Left: it zeroes leftDelta, so only the vertex-0 edge widens. With both
        /// flags set, no distortion remains.
        /// </summary>
        [SerializeField]
        private bool m_Right = false;

        private Graphic m_Graphic;
        private Vector3 m_LastRotation;
        protected override void OnEnable()
        {
            base.OnEnable();
            m_LastRotation = transform.rotation.eulerAngles;
            m_Graphic = GetComponent<Graphic>();
        }

        private void Update()
        {
            if (!IsActive())
            {
                return;
            }

            Vector3 curRotation = transform.rotation.eulerAngles;
            // Exact Euler angles are compared every frame, so any rotation change, however small,
            // triggers a full mesh rebuild on the next UI update.
            if(curRotation != m_LastRotation)
            {
                m_LastRotation = curRotation;
                m_Graphic.SetVerticesDirty();
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        { 
            if (!IsActive())
            {
                return;
            }

            if(m_SplitCount <= 0)
            {
                return;
            }

            Vector3 rot = m_LastRotation;
            // An unrotated transform reports exact zero angles, so it keeps its original mesh.
            if (rot.x == 0 && rot.y == 0)
            {
                return;
            }

            // Only a plain four-vertex quad is handled; a mesh with any other vertex count passes
            // through unchanged.
            if (vh.currentVertCount != 4)
            {
                return;
            }

            var vertexStream = new List<UIVertex>();
            // The stream is a triangle list, so a quad yields six entries; entries 0 to 3 are read
            // below as the corner sources and UV ends.
            vh.GetUIVertexStream(vertexStream);

            var indices = new List<int>();

            UIVertex vertex;
            if (rot.x != 0)
            {
                float startX = vertexStream[0].position.x;
                float endX = vertexStream[2].position.x;
                Vector4 startUV = vertexStream[0].uv0;
                Vector4 endUV = vertexStream[3].uv0;

                // Worked example: rot.x = 30 and m_DeltaRate = 0.1 give delta = 0.5 * 0.1 = 0.05.
                float delta = Mathf.Sin(rot.x / 180 * Mathf.PI) * m_DeltaRate;

                float lengthX = endX - startX;

                var topDrawVert = vertexStream[0];
                var bottomDrawVert = vertexStream[1];
                vertexStream.Clear();

                int splitCount = m_SplitCount + 1;
                // With startX = 0, lengthX = 100 and delta = 0.05, the vertex-0 row runs from -2.5
                // to 102.5 and the vertex-1 row from 2.5 to 97.5. Both stay centred on the
                // original span, which forms the trapezoid.
                float topStartPosX = startX + delta * lengthX * 0.5f;
                float bottomStartPosX = startX - delta * lengthX * 0.5f;

                // uvX steps evenly from 0 to exactly 1 (0, 1/9 … 1 for the default 8). Each step
                // adds a pair that copies every attribute of its source vertex except x and u.
                for (int i = 0; i < m_SplitCount + 2; i++)
                {                        
                    // UV X
                    float uvX = (float)i / splitCount;
                    float u = startUV.x + uvX * (endUV.x - startUV.x);
                    vertex = topDrawVert;
                    vertex.position.x = bottomStartPosX + uvX * lengthX * (1 + delta);
                    vertex.uv0.x = u;
                    vertexStream.Add(vertex);

                    vertex = bottomDrawVert;
                    vertex.position.x = topStartPosX + uvX * lengthX * (1 - delta);
                    vertex.uv0.x = u;
                    vertexStream.Add(vertex);

                    // Each pair after the first closes one strip. At i = 1, current = 4, so the
                    // triangles are (0, 1, 3) and (3, 2, 0), joining the previous pair to the new
                    // one.
                    if (i > 0)
                    {
                        int current = vertexStream.Count;
                        indices.Add(current - 4);
                        indices.Add(current - 3);
                        indices.Add(current - 1);

                        indices.Add(current - 1);
                        indices.Add(current - 2);
                        indices.Add(current - 4);
                    }
                }
            }
            else
            {
                float startY = vertexStream[0].position.y;
                float endY = vertexStream[2].position.y;
                Vector4 startUV = vertexStream[0].uv0;
                Vector4 endUV = vertexStream[3].uv0;

                float delta = Mathf.Sin(rot.y / 180 * Mathf.PI) * m_DeltaRate;
                float lengthY = endY - startY;

                var leftDrawVert = vertexStream[0];
                var rightDrawVert = vertexStream[2];
                vertexStream.Clear();

                // Both edges start from the same delta; the flags below can flatten one side.
                float leftDelta = delta;
                float rightDelta = delta;
                if (m_Left)
                {
                    rightDelta = 0;
                }
                if (m_Right)
                {
                    leftDelta = 0;
                }
                int splitCount = m_SplitCount + 1;
                float leftStartPosY = startY + leftDelta * lengthY * 0.5f;
                float rightStartPosY = startY - rightDelta * lengthY * 0.5f;

                for (int i = 0; i < m_SplitCount + 2; i++)
                {
                    // UV Y
                    float uvY = (float)i / splitCount;
                    float v = startUV.y + uvY * (endUV.y - startUV.y);

                    vertex = leftDrawVert;
                    vertex.position.y = rightStartPosY + uvY * lengthY * (1 + rightDelta);
                    vertex.uv0.y = v;
                    vertexStream.Add(vertex);

                    vertex = rightDrawVert;
                    vertex.position.y = leftStartPosY + uvY * lengthY * (1 - leftDelta);
                    vertex.uv0.y = v;
                    vertexStream.Add(vertex);

                    if (i > 0)
                    {
                        int current = vertexStream.Count;
                        indices.Add(current - 4);
                        indices.Add(current - 3);
                        indices.Add(current - 1);

                        indices.Add(current - 1);
                        indices.Add(current - 2);
                        indices.Add(current - 4);
                    }
                }
            }

            // The quad is replaced by 2 * (m_SplitCount + 2) vertices and 6 * (m_SplitCount + 1)
            // indices, so neighbouring strips share vertices.
            vh.Clear();
            vh.AddUIVertexStream(vertexStream, indices);
        }
    }
}
