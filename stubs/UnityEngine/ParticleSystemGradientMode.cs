// Stand-in for UnityEngine.ParticleSystemGradientMode.
namespace UnityEngine
{
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors }
}
