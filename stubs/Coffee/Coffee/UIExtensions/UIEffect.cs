// Stand-in for Coffee's UIEffect under its older namespace: the same effect as Coffee.UIEffects.UIEffect.
namespace Coffee.UIExtensions
{
    public class UIEffect : Coffee.UIEffects.UIEffect { }
}
