// Stand-in for UnityEngine.EventSystems.IPointerExitHandler.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
