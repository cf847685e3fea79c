// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of the UI components, with the messages they override.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This lacks Unity's OnCanvasGroupChanged, OnDidApplyAnimationProperties and
    /// OnBeforeTransformParentChanged hooks.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnValidate() { }
        protected virtual void Reset() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnTransformParentChanged() { }
        protected virtual void OnCanvasHierarchyChanged() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        public bool IsDestroyed() => this == null;
    }
}
