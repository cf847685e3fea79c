// Stand-in for Coffee's UIShiny: the shine effect's settings and its play state; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIShiny : BaseMeshEffect
    {
        float startedAt = -1f;
        public float effectFactor { get; set; }
        public float width { get; set; } = 0.25f;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool play { get; set; }

        public void Play(bool reset = true) { startedAt = Time.time; play = true; }
        protected virtual void Update()
        {
            if (startedAt < 0f || duration <= 0f) return;
            float t = (Time.time - startedAt) / duration;
            effectFactor = loop ? t % 1f : Mathf.Clamp01(t);
        }
        /// <summary>
        /// Leaves the mesh unchanged, whereas Coffee's UIShiny draws its shine into the mesh.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }
}
