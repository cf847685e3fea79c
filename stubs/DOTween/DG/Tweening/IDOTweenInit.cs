// Stand-in for DOTween's IDOTweenInit: the settings chain after DOTween.Init.
namespace DG.Tweening
{
    public interface IDOTweenInit
    {
    }
}
