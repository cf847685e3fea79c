// Stand-in for DOTween's LoopType.
namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }
}
