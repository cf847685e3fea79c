/*
 * Tab group: each tag's Button selects its index. Selecting fires OnTagChange, then toggles the
 * chosen tag on and every other tag off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class UITagGroup : MonoBehaviour
    {
        public List<UITag> Toggles = new List<UITag>();
        public Action<int> OnTagChange;
        public int _tagIndex;

        public bool IsLock { get; set; }

        private void Start()
        {
            if (Toggles.Count == 0)
            {
                Debug.LogError(gameObject.name+" UITagGroup is empty.");
            }

            for (int i = 0; i < Toggles.Count; i++)
            {
                int index = i;
                
                // Each tag needs a Button. index is copied so each listener keeps its own value.
                Toggles[i].GetComponent<Button>().onClick.AddListener(() => { this.OnTriggerToggle(index); });
            }
        }

        public void SetStartToggle(int index)
        {
            // Sets the current index and toggles that tag on, without firing OnTagChange or
            // resetting the others.
            this._tagIndex = index;
            Toggles[index].TriggerToggle();
        }

        public void OnTriggerToggle(int index)
        {
            if (IsLock)
            {
                return;
            }
            // IsLock blocks all selection, and choosing the current index again does nothing.
            // _tagIndex starts at 0 until SetStartToggle or a click changes it.
            if (_tagIndex == index)
            {
                return;
            }

            _tagIndex = index;
            OnTagChange?.Invoke(index);
            for (int i = 0; i < Toggles.Count; i++)
            {
                if (i == index)
                {
                    Toggles[i].TriggerToggle();
                }
                else
                {
                    Toggles[i].ResetToggle();
                }
            }
        }
    }
}
