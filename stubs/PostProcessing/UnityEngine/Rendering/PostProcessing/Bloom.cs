// Stand-in for Post Processing v2's Bloom settings.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Has only three of the library Bloom's parameters and no renderer attribute.
    /// </summary>
    public sealed class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter { value = 0f };
        public FloatParameter threshold = new FloatParameter { value = 1f };
        public FloatParameter softKnee = new FloatParameter { value = 0.5f };
    }
}
