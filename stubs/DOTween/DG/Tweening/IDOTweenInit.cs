// Stand-in for DOTween's IDOTweenInit: the settings chain after DOTween.Init.
namespace DG.Tweening
{
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    internal sealed class DOTweenSettings : IDOTweenInit
    {
        public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;
    }
}
