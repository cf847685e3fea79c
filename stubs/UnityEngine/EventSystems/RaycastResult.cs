// Stand-in for UnityEngine.EventSystems.RaycastResult.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This lacks Unity's distance, world hit data and isValid.
    /// </summary>
    public struct RaycastResult
    {
        GameObject target;
        public GameObject gameObject { get => target; set => target = value; }
        public BaseRaycaster module;
        public float index;
        public int depth;
        public int sortingOrder;
        public Vector2 screenPosition;
        public void Clear() => this = default;
    }
}
