// Stand-in for UnityEngine.ParticleSystemCurveMode.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant, Curve, TwoConstants = 3 }
}
