/*
 * Draws a full-rect overlay with a rectangular hole over HoleRect, and lets clicks inside the hole
 * pass through to what lies beneath. OnPopulateMesh builds eight vertices, the outer corners and
 * the hole corners, and joins them with eight triangles into a frame. IsRaycastLocationValid makes
 * the graphic reject raycasts that land inside the hole. Without HoleRect, the plain rect is drawn
 * and blocks all input.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class UISimpleGuideMask : Graphic, ICanvasRaycastFilter
    {
        public RectTransform HoleRect;

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            if (HoleRect == null)
            {
                base.OnPopulateMesh(vh);
                return;
            }

            //获取相对于mask槽的 需要挖洞的 父类矩形框 left bottom right上
            Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rectTransform, HoleRect);
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;

            // Bounds that are all zero are treated as no hole, and the plain rect is drawn.
            if (min == Vector3.zero && max == Vector3.zero)
            {
                base.OnPopulateMesh(vh);
                return;
            }

            vh.Clear();

            Vector2 tempPivot = rectTransform.pivot;
            Rect rect = rectTransform.rect;
            // Corners of this graphic's own rect in local space, offset by the pivot: pivot 0.5
            // with width 200 gives left -100 and right 100.
            float left = -tempPivot.x * rect.width, bottom = -tempPivot.y * rect.height;
            float right = (1 - tempPivot.x) * rect.width, top = (1 - tempPivot.y) * rect.height;

            UIVertex vert = UIVertex.simpleVert;
            vert.color = color;

            //顺时针有四个顶点坐标 左上，右上，右下，左下
            vert.position = new Vector3(left, top);
            vh.AddVert(vert);

            vert.position = new Vector3(right, top);
            vh.AddVert(vert);

            vert.position = new Vector3(right, bottom);
            vh.AddVert(vert);

            vert.position = new Vector3(left, bottom);
            vh.AddVert(vert);

            // 中间四个顶点坐标
            vert.position = new Vector3(min.x, max.y);
            vh.AddVert(vert);

            vert.position = new Vector3(max.x, max.y);
            vh.AddVert(vert);

            vert.position = new Vector3(max.x, min.y);
            vh.AddVert(vert);

            vert.position = new Vector3(min.x, min.y);
            vh.AddVert(vert);

            // Each side of the frame is two triangles between an outer edge (vertices 0–3) and the
            // matching hole edge (vertices 4–7), taken top, right, bottom, then left.
            vh.AddTriangle(4, 0, 1);
            vh.AddTriangle(4, 1, 5);
            vh.AddTriangle(5, 1, 2);
            vh.AddTriangle(5, 2, 6);
            vh.AddTriangle(6, 2, 3);
            vh.AddTriangle(6, 3, 7);
            vh.AddTriangle(7, 3, 0);
            vh.AddTriangle(7, 0, 4);
        }

        // 判断事件点是否在镂空区域内
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (HoleRect == null) return true;

            // 如果在镂空区域内，则点击事件穿透。不能用RectTransformUtility.WorldToScreenPoint,否则Canvas在RenderMode=Camera的时候出错
            return !RectTransformUtility.RectangleContainsScreenPoint(HoleRect, sp, eventCamera);
        }
    }
}
