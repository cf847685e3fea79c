// Stand-in for UnityEngine.EventSystems.BaseInputModule: no input device feeds it.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
        public abstract void Process();
    }
}
