// Stand-in for DG.Tweening.EaseFunction.
namespace DG.Tweening
{
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);
}
