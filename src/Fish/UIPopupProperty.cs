/*
 * Holds per-popup settings that UIPopup reads: order sets the stacking position, depth sets the z
 * gap, and destruction raises UI_POPUP_CLOSE with the node name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Fish
{
    public class UIPopupProperty : MonoBehaviour
    {
        public float order;
        public float depth = 1;
        [HideInInspector] public string nodeName; // popupMgr赋值

        void OnDestroy()
        {
            EventCenter.Trigger(Events.UI_POPUP_CLOSE, nodeName);
        }
    }
}
