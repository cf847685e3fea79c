// Stand-in for Coffee.UIExtensions.ShadowStyle.
namespace Coffee.UIExtensions
{
    public enum ShadowStyle { None, Shadow, Outline, Outline8, Shadow3 }
}
