// Stand-in for UnityEngine.EventSystems.BaseEventData.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; this.eventSystem = eventSystem; }
        readonly EventSystem eventSystem;
        /// <summary>
        /// Always null in this stub. Unity returns the event system's current input module here.
        /// </summary>
        public BaseInputModule currentInputModule { get; }
        public bool used { get; private set; }
        public void Reset() => used = false;
    }
}
