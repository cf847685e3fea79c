// Stand-in for UnityEngine.UI.IMaterialModifier.
namespace UnityEngine.UI
{
    public interface IMaterialModifier
    {
    }
}
