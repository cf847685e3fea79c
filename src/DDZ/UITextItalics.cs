/*
 * A mesh effect that shifts the vertices of each six-vertex group in the UI vertex stream,
 * treating each group as one character. Within a group, stream positions 1 to 3 move up by Slope
 * and positions 0, 4 and 5 move down by it. The whole group also rises by Slope times its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UITextItalics : BaseMeshEffect
    {
        private List<UIVertex> vertices = new List<UIVertex>();
        private List<UIVertex> newVerts = new List<UIVertex>();

        [SerializeField] private float Slope;
        private Text m_text;
        public override void ModifyMesh(VertexHelper vh)
        {
            vertices.Clear();
            newVerts.Clear();
            vh.GetUIVertexStream(vertices);

            // Integer division skips trailing vertices that do not fill a group of six, and since
            // the helper is cleared and refilled only from newVerts, those vertices are dropped.
            for (int i = 0; i < vertices.Count / 6; i++)
            {
                newVerts.AddRange(Characters(vertices.GetRange(i * 6, 6), i));
            }
            vh.Clear();
            vh.AddUIVertexTriangleStream(newVerts);
        }

        protected override void Start()
        {
            m_text = GetComponent<Text>();
            base.Start();
        }

        List<UIVertex> Characters(List<UIVertex> verts, int characterindex)
        {
            for (int i = 0; i < verts.Count; i++)
            {
                if (i == 1 || i == 2 || i == 3)
                {
                    var vec = verts[i];
                    // With Slope 2 and character index 3, positions 1 to 3 rise by 8 and the
                    // others by 4.
                    vec.position = vec.position + new Vector3(0, Slope, 0) + new Vector3(0, Slope * characterindex, 0);
                    verts[i] = vec;
                }
                else
                {
                    var vec = verts[i];
                    vec.position = vec.position - new Vector3(0, Slope, 0) + new Vector3(0, Slope * characterindex, 0);
                    verts[i] = vec;
                }
            }
            return verts;
        }
    }
}
