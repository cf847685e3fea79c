// Stand-in for UnityEngine.ParticleSystemStopBehavior.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmitting = 1 }
}
