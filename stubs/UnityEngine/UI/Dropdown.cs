// Stand-in for UnityEngine.UI.Dropdown: the options, the chosen one shown in the caption, onValueChanged on change.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable]
        public class OptionDataList
        {
            public List<OptionData> options { get; set; } = new List<OptionData>();
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] Text m_CaptionText;
        [SerializeField] RectTransform m_Template;
        [SerializeField] Image m_ItemImage;
        List<OptionData> optionList = new List<OptionData>();
        int valueField;
        public Text captionText { get => m_CaptionText; set => m_CaptionText = value; }
        public List<OptionData> options { get => optionList; set { optionList = value; RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public int value { get => valueField; set => Set(value, true); }

        void Set(int input, bool sendCallback)
        {
            if (Application.isPlaying && (input == valueField || optionList.Count == 0)) return;
            valueField = Mathf.Clamp(input, 0, optionList.Count - 1);
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(valueField);
        }

        /// <summary>
        /// Only the caption text is set; Unity also sets the caption image from the option's
        /// sprite.
        /// </summary>
        public void RefreshShownValue()
        {
            OptionData data = valueField >= 0 && valueField < optionList.Count ? optionList[valueField] : new OptionData();
            if (m_CaptionText != null) m_CaptionText.text = data.text ?? "";
        }
        public void AddOptions(List<string> options) { foreach (string s in options) optionList.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { optionList.Clear(); valueField = 0; RefreshShownValue(); }

        /// <summary>
        /// Show and Hide are empty, so no option list ever opens; in Unity, Show builds the list
        /// from the template and displays it.
        /// </summary>
        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();
        public virtual void OnCancel(BaseEventData eventData) => Hide();
    }
}
