// Stand-in for Coffee.UIExtensions.ShadowStyle.
namespace Coffee.UIExtensions
{
    public enum ShadowStyle { Shadow = 1 }
}
