// Stand-in for Coffee's UIEffect: the tone, colour and blur settings of a graphic's effect; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIEffects
{
    public class UIEffect : BaseMeshEffect
    {
        public float effectFactor { get; set; } = 1f;
        public float colorFactor { get; set; } = 1f;
        public float blurFactor { get; set; } = 1f;
        public EffectMode effectMode { get; set; }
        public ColorMode colorMode { get; set; }
        public BlurMode blurMode { get; set; }
        public Color effectColor { get; set; } = Color.white;
        public bool advancedBlur { get; set; }
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public enum EffectMode { None, Grayscale, Sepia, Nega, Pixel }
    public enum ColorMode { Multiply, Fill, Add, Subtract }
    public enum BlurMode { None, FastBlur, MediumBlur, DetailBlur }
}
