// Stand-in for UnityEngine.UI.ILayoutGroup.
namespace UnityEngine.UI
{
    public interface ILayoutGroup : ILayoutController { }
}
