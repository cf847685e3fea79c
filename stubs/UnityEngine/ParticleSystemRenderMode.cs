// Stand-in for UnityEngine.ParticleSystemRenderMode.
namespace UnityEngine
{
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }
}
