// Stand-in for DOTween's Vector3ArrayOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct Vector3ArrayOptions { }
}
