// Stand-in for Coffee's UIParticle: particle systems shown on a canvas; it plays and clears its systems.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIParticle : MaskableGraphic
    {
        public ParticleSystem[] particles => GetComponentsInChildren<ParticleSystem>(true);
        public bool isPaused { get; private set; }
        public void Play() { isPaused = false; foreach (ParticleSystem p in particles) p.Play(false); }
        public void Clear() { foreach (ParticleSystem p in particles) p.Clear(false); }
    }
}
