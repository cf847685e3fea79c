// Stand-in for UnityEngine.EventSystems.IInitializePotentialDragHandler.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
}
