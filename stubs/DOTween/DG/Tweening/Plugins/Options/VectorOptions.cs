// Stand-in for DOTween's VectorOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }
}
