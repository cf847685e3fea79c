/*
 * Base collider whose point and segment checks both report no hit until a subclass overrides them.
 */
using UnityEngine;

namespace Fish
{
    public class FishCollider : MonoBehaviour
    {
        public virtual bool CheckCollision(Vector3 ptWorld)
        {
            return false;
        }

        public virtual bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            return false;
        }
    }
}
