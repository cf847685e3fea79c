/*
 * Circle collider whose radius is scaled by the x lossy scale once in Awake. For an ordinary fish,
 * the point test compares squared XY distance with the squared radius. For a perspective fish,
 * both points are compared in viewport space. The fish is projected through a camera found at
 * Awake on the "Perspective" layer. The tested point is mapped into the main camera's viewport.
 * The radius is converted by projecting a point offset along the perspective camera's right. The
 * segment test builds a chord through the center, perpendicular to the bullet path and one radius
 * to each side, and asks Utils.GetIntersectPoint whether the path crosses it.
 */
using UnityEngine;

namespace Fish
{
    public class FishColliderCircle : FishCollider
    {
        //方便缓存
        public Transform cachedTrans;

        //外球体半径
        public float radius;
        public bool perspective;

        private float scaledRadius;
        private float sqrRadius;
        private Camera mainCamera;
        private Camera perspectiveCamera;

        /// <summary>
        /// Cameras are looked up only here, so a perspective camera created later is never found
        /// and the collider falls back to the world-space test.
        /// </summary>
        void Awake()
        {
            Vector3 scale = cachedTrans.lossyScale;
            // Abs keeps the radius positive for mirrored fish; only the x scale counts.
            this.scaledRadius = Mathf.Abs(this.radius * scale.x);
            this.sqrRadius = this.scaledRadius * this.scaledRadius;
            this.mainCamera = Camera.main;

            // 查找 Perspective Camera
            if (perspective)
            {
                Camera[] cameras = Camera.allCameras;
                foreach (Camera camera in cameras)
                {
                    // The first camera on the "Perspective" layer wins.
                    if (camera.gameObject.layer == LayerMask.NameToLayer("Perspective"))
                    {
                        this.perspectiveCamera = camera;
                        break;
                    }
                }
            }
        }

        public override bool CheckCollision(Vector3 ptWorld)
        {
            Vector3 center = cachedTrans.position;
            if (perspective && perspectiveCamera != null && mainCamera != null)
            {
                // 获取鱼在视口中的位置
                Vector3 fishInViewport = perspectiveCamera.WorldToViewportPoint(center);

                // A fish behind the perspective camera (z at or below 0) cannot be hit.
                if (fishInViewport.z <= 0)
                {
                    return false; // 鱼在相机背面，不需要检测
                }

                float halfH = mainCamera.orthographicSize;           // orthographicSize 是高度的一半
                float halfW = halfH * mainCamera.aspect;             // 宽度 = 高度 × 宽高比
// 计算 ptWorld 在正交相机下的视口坐标
                float localX = (ptWorld.x + halfW) / (halfW * 2);
                float localZ = (ptWorld.y + halfH) / (halfH * 2);

                Vector3 rightWorld = cachedTrans.position + (perspectiveCamera.transform.right * this.scaledRadius);
                // Radius in viewport units, measured horizontally from a point one scaled radius
                // to the fish's right as the camera sees it.
                float viewportRadiusX = Mathf.Abs(perspectiveCamera.WorldToViewportPoint(rightWorld).x - fishInViewport.x);

                // 计算视口距离
                float dx = fishInViewport.x - localX;
                float dz = fishInViewport.y - localZ;

                float distSq = dx * dx + dz * dz;

                float viewportRadiusSq = viewportRadiusX * viewportRadiusX;

                if (distSq > viewportRadiusSq)
                {
                    return false;
                }
            }
            else
            {
                float dx = center.x - ptWorld.x;
                float dy = center.y - ptWorld.y;
                float sqrDist = dx * dx + dy * dy;
                if (sqrDist > this.sqrRadius)
                {
                    return false;
                }
            }

            return true;
        }

        public override bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            Vector3 center = cachedTrans.position;
            // Only the center is converted; ptA, ptB and scaledRadius are used unchanged.
            if (perspective && perspectiveCamera != null)
            {
                var viewPoint = perspectiveCamera.WorldToViewportPoint(center);
                // 视口坐标：x[0,1], y[0,1]
                center.x = viewPoint.x * 2.0f - 1.0f;
                center.y = viewPoint.y * 2.0f - 1.0f;
            }

            //计算垂直线段
            Vector2 vectorSN = (ptB - ptA).normalized;
            // Rotating (x, y) to (y, -x) turns the direction 90 degrees; a zero-length segment
            // gives a zero vector, so the chord collapses onto the center.
            Vector2 vectorVerticalSN = new Vector2(vectorSN.y, -vectorSN.x) * scaledRadius;

            //计算沿着垂直线段偏移的中心两点(日字型线段)
            Vector2 pointOffset1 = (Vector2)center + vectorVerticalSN;
            Vector2 pointOffset2 = (Vector2)center - vectorVerticalSN;
            //计算和子弹线段的交点
            Vector2 temp = default(Vector2);
            if (Utils.GetIntersectPoint(ptA, ptB, pointOffset1, pointOffset2, ref temp))
            {
                return true;
            }
            return false;
        }
    }
}
