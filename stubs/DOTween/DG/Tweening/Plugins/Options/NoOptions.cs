// Stand-in for DOTween's NoOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
}
