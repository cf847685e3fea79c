// Stand-in for DOTween's PathType.
namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }
}
