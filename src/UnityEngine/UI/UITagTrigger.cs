/*
 * Abstract reaction that a UITag runs when its tag is selected or reset.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public abstract class UITagTrigger : MonoBehaviour
    {
        public abstract void OnTriggerToggle();
        public abstract void OnResetToggle();
    }
}
