// Stand-in for DOTween's DOGetter and DOSetter delegates.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
