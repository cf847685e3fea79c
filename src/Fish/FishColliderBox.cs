/*
 * Box collider that tests a point cheaply against two radii before doing an exact rotated-box
 * test. Awake must run with cachedTrans set. It caches half extents scaled by the lossy scale at
 * that moment, so later scale changes are not seen. The segment test uses only the box's XY
 * half-diagonal plus the bullet width.
 */
using UnityEngine;

namespace Fish
{
    public class FishColliderBox : FishCollider
    {
        //方便缓存
        public Transform cachedTrans;

        //尺寸
        public Vector3 size;

        //外球体半径
        float sx;
        private float sy;
        private float sz;
        private float sqrDistMax;
        private float sqrDistMaxXY;

        //内球体半径
        private float sqrDistMin;

        /// <summary>
        /// Example: size (2, 4, 0) at scale 1 gives half extents 1, 2, 0.
        /// </summary>
        void Awake()
        {
            //外球体半径
            Vector3 scale = cachedTrans.lossyScale;
            this.sx = this.size.x * 0.5f * scale.x;
            this.sy = this.size.y * 0.5f * scale.y;
            this.sz = this.size.z * 0.5f * scale.z;

            // The outer radius is the full half-diagonal including z, though the point test
            // measures only XY distance.
            sqrDistMax = this.sx * this.sx + this.sy * this.sy + this.sz * this.sz;

            //内球体半径
            float halfMin = Mathf.Min(Mathf.Min(sx, sy), sz);
            // Squared radius is 2 * halfMin²; when size.z is 0, halfMin is 0, so only the exact
            // center takes this early accept.
            sqrDistMin = halfMin * halfMin + halfMin * halfMin;

            sqrDistMaxXY = sx * sx + sy * sy;
        }

        public override bool CheckCollision(Vector3 ptWorld)
        {
            //外球体判定 

            Vector3 dist = ptWorld - cachedTrans.position;
            // Squared distance in XY only; z is ignored here.
            float sqrDist = dist.x * dist.x + dist.y * dist.y;
            if (sqrDist > sqrDistMax)
            {
                return false;
            }

            //内球体判定
            if (sqrDist <= sqrDistMin)
            {
                return true;
            }

            //如果外球体和(外-内)球体范围内的检测，则转换成鱼体坐标系做边界判断

            //计算相对坐标
            Vector3 localPos = ptWorld - cachedTrans.position;
            localPos.z = 0;
            // Undoes the fish's rotation so the point can be compared to axis-aligned half
            // extents.
            localPos = Quaternion.Inverse(cachedTrans.rotation) * localPos;

            float x = localPos.x;
            float y = localPos.y;
            float z = localPos.z;

            // Edges are exclusive, and the z test is skipped when the box has no depth.
            if (x > -this.sx && x < this.sx)
                if (y > -this.sy && y < this.sy)
                    if (this.sz <= 0 || (z > -this.sz && z < this.sz))
                        return true;

            return false;
        }

        public override bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            Vector2 vectorA = (Vector2)cachedTrans.position - ptA;
            Vector2 vectorB = (Vector2)cachedTrans.position - ptB;
            // dotA and dotB are the projections of the center onto the segment direction, measured
            // from A and from B.
            float dotA = Vector2.Dot(vectorA, (ptB - ptA).normalized);
            float dotB = Vector2.Dot(vectorB, (ptB - ptA).normalized);
            //外球体判定 + 子弹内外范围判定
            if (vectorA.SqrMagnitude() - dotA * dotA < sqrDistMaxXY + width * width && Mathf.Sign(dotA) != Mathf.Sign(dotB))
            {
                return true;
            }
            return false;
        }
    }
}
