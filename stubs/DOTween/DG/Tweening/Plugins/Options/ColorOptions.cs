// Stand-in for DOTween's ColorOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions { }
}
