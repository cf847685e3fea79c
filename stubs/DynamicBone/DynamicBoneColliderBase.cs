// Stand-in for DynamicBone's DynamicBoneColliderBase: the collider settings its colliders read.
using UnityEngine;

public class DynamicBoneColliderBase : MonoBehaviour
{
    public enum Direction { X, Y, Z }
    public enum Bound { Outside }

    public Direction m_Direction = Direction.Y;
    public Vector3 m_Center = Vector3.zero;
    public Bound m_Bound = Bound.Outside;

    public virtual bool Collide(ref Vector3 particlePosition, float particleRadius) => false;
}
