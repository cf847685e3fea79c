// Stand-in for UnityEngine.ParticleSystemCurveMode.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
}
