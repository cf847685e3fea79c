// Stand-in for UnityEngine.UI.Outline: four shadows around the mesh.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int n = verts.Count;
            ApplyShadow(verts, effectColor, 0, n, effectDistance.x, effectDistance.y);
            ApplyShadow(verts, effectColor, n, 2 * n, effectDistance.x, -effectDistance.y);
            ApplyShadow(verts, effectColor, 2 * n, 3 * n, -effectDistance.x, effectDistance.y);
            ApplyShadow(verts, effectColor, 3 * n, 4 * n, -effectDistance.x, -effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
