// Stand-in for Coffee's UIParticle: particle systems shown on a canvas; it plays and stops its systems.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIParticle : MaskableGraphic
    {
        public Vector3 scale3D { get; set; } = new Vector3(10f, 10f, 10f);
        public float scale { get => scale3D.x; set => scale3D = new Vector3(value, value, value); }
        public ParticleSystem[] particles => GetComponentsInChildren<ParticleSystem>(true);
        public bool isPaused { get; private set; }
        public void Play() { isPaused = false; foreach (ParticleSystem p in particles) p.Play(false); }
        public void Pause() { isPaused = true; foreach (ParticleSystem p in particles) p.Pause(false); }
        public void Stop() { foreach (ParticleSystem p in particles) p.Stop(false); }
        public void Clear() { foreach (ParticleSystem p in particles) p.Clear(false); }
    }
}
