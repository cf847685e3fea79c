// Stand-in for DOTween's Path: waypoints and the point at a fraction of the path's length (straight segments).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal readonly List<Vector3> points = new List<Vector3>();
        /// <summary>
        /// GetPoint never reads type, so a CatmullRom path runs straight between waypoints, where
        /// DOTween curves through them.
        /// </summary>
        public PathType type;
        public Vector3[] wps => points.ToArray();
        public float length
        {
            get
            {
                float l = 0f;
                for (int i = 1; i < points.Count; i++) l += Vector3.Distance(points[i - 1], points[i]);
                return l;
            }
        }

        public Path(PathType type, Vector3[] waypoints) { this.type = type; points.AddRange(waypoints); }

        public Vector3 GetPoint(float perc)
        {
            if (points.Count == 0) return Vector3.zero;
            float target = Mathf.Clamp01(perc) * length;
            for (int i = 1; i < points.Count; i++)
            {
                float seg = Vector3.Distance(points[i - 1], points[i]);
                if (target <= seg || i == points.Count - 1)
                    return seg <= 0f ? points[i] : Vector3.Lerp(points[i - 1], points[i], target / seg);
                target -= seg;
            }
            return points[points.Count - 1];
        }
    }
}
