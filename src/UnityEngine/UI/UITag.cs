/*
 * Tag component that forwards select and reset calls to every UITagTrigger on the same GameObject,
 * collected once in Awake.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class UITag : MonoBehaviour
    {
        private UITagTrigger[] _triggerBhv;
        
        private void Awake()
        {
            _triggerBhv = GetComponents<UITagTrigger>();
        }

        public void TriggerToggle()
        {
            // Before Awake the array is null and calls do nothing. Triggers added after Awake are
            // not included.
            if (_triggerBhv != null)
            {
                foreach (var trg in _triggerBhv)
                {
                    trg.OnTriggerToggle();
                }
            }
        }

        public void ResetToggle()
        {
            if (_triggerBhv != null)
            {
                foreach (var trg in _triggerBhv)
                {
                    trg.OnResetToggle();
                }
            }
        }
        
    }
}
