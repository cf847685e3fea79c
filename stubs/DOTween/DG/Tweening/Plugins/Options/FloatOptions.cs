// Stand-in for DOTween's FloatOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
}
