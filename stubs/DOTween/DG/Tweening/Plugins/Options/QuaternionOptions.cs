// Stand-in for DOTween's QuaternionOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct QuaternionOptions { public RotateMode rotateMode; }
}
