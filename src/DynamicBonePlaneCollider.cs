/*
 * Keeps dynamic bone particles on one side of an infinite plane and draws that plane's normal in
 * the editor. Collide and the gizmo build the plane the same way. The normal is one of the
 * object's local axes, picked by m_Direction, and the plane passes through m_Center converted to
 * world space. m_Bound picks which side particles must stay on.
 */
using UnityEngine;

[AddComponentMenu("Dynamic Bone/Dynamic Bone Plane Collider")]
public class DynamicBonePlaneCollider : DynamicBoneColliderBase
{
    private void OnValidate()
    {
    }

    public override bool Collide(ref Vector3 particlePosition, float particleRadius)
    {
        // This stays world up only when m_Direction matches none of the three cases.
        Vector3 dir = Vector3.up;
        switch (m_Direction)
        {
            case Direction.X: dir = transform.right; break;
            case Direction.Y: dir = transform.up; break;
            case Direction.Z: dir = transform.forward; break;
        }
        Vector3 center = transform.TransformPoint(m_Center);
        Plane plane = new Plane(dir, center);

        // The distance is signed: it is positive on the side the normal points to.
        float distance = plane.GetDistanceToPoint(particlePosition);
        if (m_Bound == Bound.Outside)
        {
            if (distance < 0.0f)
            {
                // Subtracting the normal times a negative distance moves the point exactly onto
                // the plane. For example, a distance of -0.3 moves it 0.3 units along dir.
                // particleRadius is not used, so the particle's center, not its surface, lands on
                // the plane.
                particlePosition -= dir * distance;
                return true;
            }
        }
        else
        {
            if (distance > 0.0f)
            {
                // With the Inside bound, particles must stay on the negative side, so any positive
                // distance is pulled back onto the plane.
                particlePosition -= dir * distance;
                return true;
            }
        }

        return false;
    }

    private void OnDrawGizmosSelected()
    {
        if (!enabled)
            return;

        if (m_Bound == Bound.Outside)
        {
            Gizmos.color = Color.yellow;
        }
        else
        {
            Gizmos.color = Color.magenta;
        }

        Vector3 dir = Vector3.up;
        switch (m_Direction)
        {
            case Direction.X: dir = transform.right; break;
            case Direction.Y: dir = transform.up; break;
            case Direction.Z: dir = transform.forward; break;
        }
        Vector3 center = transform.TransformPoint(m_Center);
        // The line is one unit long, starting at the plane's center and running along the normal.
        Gizmos.DrawLine(center, center + dir);
    }
}
