// Stand-in for DG.Tweening.DOTweenSettings.
namespace DG.Tweening
{
    internal sealed class DOTweenSettings : IDOTweenInit
    {
    }
}
