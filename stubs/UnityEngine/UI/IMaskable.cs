// Stand-in for UnityEngine.UI.IMaskable.
namespace UnityEngine.UI
{
    public interface IMaskable
    {
        void RecalculateMasking();
    }
}
