// Stand-in for DOTween's ScrambleMode.
namespace DG.Tweening
{
    public enum ScrambleMode { None }
}
