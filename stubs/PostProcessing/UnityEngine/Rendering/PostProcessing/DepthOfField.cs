// Stand-in for Post Processing v2's DepthOfField settings.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Lacks the library's kernelSize parameter and renderer attribute.
    /// </summary>
    public sealed class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter { value = 10f };
        public FloatParameter aperture = new FloatParameter { value = 5.6f };
        public FloatParameter focalLength = new FloatParameter { value = 50f };
    }
}
