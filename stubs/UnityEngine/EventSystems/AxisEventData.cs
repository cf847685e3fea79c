// Stand-in for UnityEngine.EventSystems.AxisEventData.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's, this carries no move vector or move direction.
    /// </summary>
    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
