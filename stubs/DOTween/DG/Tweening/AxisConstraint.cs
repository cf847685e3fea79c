// Stand-in for DOTween's AxisConstraint.
namespace DG.Tweening
{
    public enum AxisConstraint { X = 2, Y = 4, Z = 8 }
}
