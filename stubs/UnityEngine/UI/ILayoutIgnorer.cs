// Stand-in for UnityEngine.UI.ILayoutIgnorer.
namespace UnityEngine.UI
{
    public interface ILayoutIgnorer { bool ignoreLayout { get; } }
}
