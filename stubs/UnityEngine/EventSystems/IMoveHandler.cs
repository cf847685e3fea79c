// Stand-in for UnityEngine.EventSystems.IMoveHandler.
namespace UnityEngine.EventSystems
{
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
}
