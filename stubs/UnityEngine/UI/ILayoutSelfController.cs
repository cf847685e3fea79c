// Stand-in for UnityEngine.UI.ILayoutSelfController.
namespace UnityEngine.UI
{
    public interface ILayoutSelfController : ILayoutController { }
}
