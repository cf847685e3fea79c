// Stand-in for DOTween's PathOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions { public PathMode mode; }
}
