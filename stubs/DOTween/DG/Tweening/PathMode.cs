// Stand-in for DOTween's PathMode.
namespace DG.Tweening
{
    public enum PathMode { Full3D = 1, TopDown2D }
}
