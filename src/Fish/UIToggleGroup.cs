/*
 * Styles the label of each child toggle by its on/off state. Refresh hooks each toggle's change
 * event to restyle its first TextMeshPro label, and applies the current state straight away.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    public class UIToggleGroup : MonoBehaviour
    {
        public Color normal;
        public Color select;
        public int normalFontSize;
        public int selectFontSize;

        public void Refresh()
        {
            ToggleGroup group = GetComponent<ToggleGroup>();
            for (int i = 0, n = transform.childCount; i < n; i++)
            {
                Transform item = transform.GetChild(i);
                Toggle toggle = item.GetComponent<Toggle>();
                TMPro.TextMeshProUGUI label = item.GetComponentInChildren<TMPro.TextMeshProUGUI>();
                // Listeners are added, not replaced, so each Refresh call attaches one more per
                // toggle.
                toggle.onValueChanged.AddListener((value) => { OnSelect(label, value); });
                OnSelect(label, toggle.isOn);
            }
        }

        private void OnSelect(TMPro.TextMeshProUGUI label, bool isOn)
        {
            if (isOn)
            {
                label.color = select;
                // A font size of 0 or less leaves the label's size unchanged.
                if (selectFontSize > 0) label.fontSize = selectFontSize;
            }
            else
            {
                label.color = normal;
                if (normalFontSize > 0) label.fontSize = normalFontSize;
            }
        }
    }
}
