// Stand-in for Coffee's UIGradient: tints the mesh's vertices between two colours along a direction.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIGradient : BaseMeshEffect
    {
        /// <summary>
        /// Coffee's UIGradient also defines Horizontal, Angle and Diagonal directions. This stub
        /// names only Vertical, and ModifyMesh treats every other value, including the default 0,
        /// as horizontal.
        /// </summary>
        public enum Direction { Vertical = 1 }

        public Direction direction { get; set; }
        public Color color1 { get; set; } = Color.white;
        public Color color2 { get; set; } = Color.white;
        public float offset { get; set; }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0) return;
            var v = new UIVertex();
            float min = float.MaxValue, max = float.MinValue;
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref v, i);
                float p = direction == Direction.Vertical ? v.position.y : v.position.x;
                min = Mathf.Min(min, p); max = Mathf.Max(max, p);
            }
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref v, i);
                float p = direction == Direction.Vertical ? v.position.y : v.position.x;
                float t = max > min ? (p - min) / (max - min) + offset : 0f;
                v.color = (Color)v.color * Color.Lerp(color1, color2, t);
                vh.SetUIVertex(v, i);
            }
        }
    }
}
