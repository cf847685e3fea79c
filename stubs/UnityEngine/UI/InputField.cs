// Stand-in for UnityEngine.UI.InputField: the text, its limits and validation, and the change and end-edit events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        public enum ContentType { IntegerNumber = 2, DecimalNumber, Alphanumeric, Password = 7, Pin }
        public enum InputType { Password = 2 }
        public enum LineType { SingleLine }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = "";
        bool focused;
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public InputType inputType { get; set; }
        public LineType lineType { get; set; }
        public bool readOnly { get; set; }
        public bool multiLine => lineType != LineType.SingleLine;
        public char asteriskChar { get; set; } = '*';
        public int caretPosition { get; set; }
        /// <summary>
        /// Never set to true here; Unity sets it when editing ends with Escape.
        /// </summary>
        public bool wasCanceled { get; private set; }
        public OnValidateInput onValidateInput { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text { get => m_Text; set => SetText(value, true); }

        void SetText(string value, bool sendCallback)
        {
            value ??= "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            caretPosition = Math.Min(caretPosition, value.Length);
            if (m_TextComponent != null) m_TextComponent.text = contentType == ContentType.Password || inputType == InputType.Password ? new string(asteriskChar, value.Length) : value;
            if (m_Placeholder != null) m_Placeholder.enabled = value.Length == 0;
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }
        protected char Validate(char c)
        {
            switch (contentType)
            {
                case ContentType.IntegerNumber: case ContentType.Pin:
                    return char.IsDigit(c) || (c == '-' && m_Text.Length == 0) ? c : '\0';
                case ContentType.DecimalNumber:
                    return char.IsDigit(c) || (c == '.' && !m_Text.Contains(".")) || (c == '-' && m_Text.Length == 0) ? c : '\0';
                case ContentType.Alphanumeric:
                    return char.IsLetterOrDigit(c) ? c : '\0';
                default:
                    return c == '\n' && !multiLine ? '\0' : c;
            }
        }

        public void ActivateInputField() { focused = true; wasCanceled = false; }
        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            onEndEdit.Invoke(m_Text);
        }

        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) ActivateInputField(); }
        /// <summary>
        /// Here submit sends onSubmit and ends editing; in Unity it only activates an unfocused
        /// field, and onSubmit comes from Enter while editing.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            onSubmit.Invoke(m_Text);
            DeactivateInputField();
        }
        /// <summary>
        /// Empty, so no key is ever read and the text changes only through the text property; in
        /// Unity this handles typing, caret moves, Enter and Escape.
        /// </summary>
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
    }
}
