// Stand-in for DOTween's UpdateType.
namespace DG.Tweening
{
    public enum UpdateType { Normal }
}
