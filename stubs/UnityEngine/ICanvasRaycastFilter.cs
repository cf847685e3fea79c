// Stand-in for UnityEngine.ICanvasRaycastFilter: a component that decides whether a screen point hits its graphic.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
