// Stand-in for UnityEngine.EventSystems.IDragHandler.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
