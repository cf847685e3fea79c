// Stand-in for DOTween's Vector3ArrayOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct Vector3ArrayOptions { public AxisConstraint axisConstraint; public bool snapping; }
}
