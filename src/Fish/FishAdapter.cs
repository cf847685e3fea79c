/*
 * Chooses a pose for a child from the direction its parents give it, and runs in edit mode too.
 * Setup first clears the local rotation so the world Z angle reflects only the parents. If the
 * object faces into the left half (90 to 270 degrees), it applies the configured angles and
 * scales; otherwise it resets to identity.
 */
using UnityEngine;

namespace Fish
{
    [ExecuteInEditMode]
    public class FishAdapter : MonoBehaviour
    {
        public Vector3 angles = Vector3.zero;
        public Vector3 scales = Vector3.one;

        public void Setup()
        {
            transform.localEulerAngles = Vector3.zero;
            // Adding 360 before the modulo keeps the angle in 0 to 360; e.g. a parent at 180 gives
            // 180, which selects the configured pose.
            float eulerZ = (transform.eulerAngles.z + 360) % 360;
            if (eulerZ > 90 && eulerZ < 270)
            {
                transform.localEulerAngles = angles;
                transform.localScale = scales;
            }
            else
            {
                transform.localEulerAngles = Vector3.zero;
                transform.localScale = Vector3.one;
            }
        }
    }
}
