// Stand-in for UnityEngine.EventSystems.StandaloneInputModule: no input device feeds it.
namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : BaseInputModule
    {
        public override void Process() { }
        public float inputActionsPerSecond { get; set; } = 10f;
        public bool forceModuleActive { get; set; }
    }
}
