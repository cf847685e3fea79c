using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// Draws a coin-fly effect's particles toward its target; the views slow the flight by setting
    /// maxSpeed, the fastest a particle may move toward the target.
    /// </summary>
    public class UIParticleAttractor_DDZ : MonoBehaviour
    {
        public float maxSpeed;
    }
}
