// Stand-in for DOTween's Tweener: a tween of one value between a start and an end.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false);
        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue);
        public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f);
    }
}
