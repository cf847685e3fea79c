// Stand-in for UnityEngine.EventSystems.StandaloneInputModule: no input device feeds it.
namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : BaseInputModule
    {
        public override void Process() { }
    }
}
