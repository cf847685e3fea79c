using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// A 2D particle burst drawn on the UI canvas (the bomb circles and stars, the achievement
    /// sparkles). Drawing is the engine's work: Play restarts the burst and nothing is drawn here.
    /// </summary>
    public class Particle2DUGUI : MonoBehaviour
    {
        public void Play()
        {
        }
    }
}
