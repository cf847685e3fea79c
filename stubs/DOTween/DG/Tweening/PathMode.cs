// Stand-in for DOTween's PathMode.
namespace DG.Tweening
{
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
}
