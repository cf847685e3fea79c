// Stand-in for Coffee's UIShadow: a shadow of the graphic, as UI.Shadow makes it.
namespace Coffee.UIExtensions
{
    public class UIShadow : UnityEngine.UI.Shadow
    {
    }
}
