/*
 * A confirmation dialog. Inst loads a message_box popup, Awake finds its labels, buttons and
 * optional close button by child path, and a Show overload then fills in the text and sets the
 * layout. OK runs the first callback and Cancel the second; both then pass the don't-prompt-again
 * toggle state to the third, while Close runs none of them. Every button clears the stored
 * callbacks and destroys the dialog, after which OnDestroy runs the destroy callback set by
 * ShowWithDestroy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 标准提示框
    /// </summary>
    public class MessageBox : WindowBase
    {
        private static MessageBox _messageBox;
        /// <summary>
        /// Calls UIPopup.Load on every read and returns null when loading fails, so store the
        /// returned box in a variable instead of reading Inst twice.
        /// </summary>
        public static MessageBox Inst
        {
            get
            {
                GameObject obj = UIPopup.Load("ui_base", "message_box", false);
                if (obj != null)
                {
                    _messageBox = obj.GetComponent<MessageBox>();
                    return _messageBox;
                }
                return null;
            }
        }

        private TextMeshProUGUI tips;
        private TextMeshProUGUI tips2;
        private Button btnOk;
        private Text btnOkText;
        private TextMeshProUGUI btnOkTextPro;
        private TextMeshProUGUI btnCancelTextPro;
        private Button btnCancel;
        private Toggle toggle;
        private GameObject closeButton;
        private GameObject dontPromptAgainGo;

        /// <summary>
        /// These are multicast delegates; the Show overloads add to them rather than replace them.
        /// </summary>
        protected MessageCallback _callback1;
        protected MessageCallback _callback2;
        protected MessageCallback2 _callback3;
        /// <summary>
        /// RemoveCallBack does not clear this one, so it still runs when a button destroys the
        /// dialog.
        /// </summary>
        protected MessageCallback _destroyCallback;

        protected override void Awake()
        {
            base.Awake();
            tips = transform.Find("anchor/tips").GetComponent<TextMeshProUGUI>();
            tips2 = transform.Find("anchor/tips_dont_prompt_again/text").GetComponent<TextMeshProUGUI>();
            btnOk = transform.Find("anchor/btnOK").GetComponent<Button>();
            btnOkText = transform.Find("anchor/btnOK/Text").GetComponent<Text>();
            btnOkTextPro = transform.Find("anchor/btnOK/TextPro").GetComponent<TextMeshProUGUI>();
            btnCancelTextPro = transform.Find("anchor/btnCancel/TextPro").GetComponent<TextMeshProUGUI>();
            btnCancel = transform.Find("anchor/btnCancel").GetComponent<Button>();
            toggle = transform.Find("anchor/tips_dont_prompt_again/Toggle").GetComponent<Toggle>();
            // The close button is optional; among the Show overloads, only the one taking button
            // labels switches it on.
            Transform closeButtonTransform = transform.Find("anchor/btnClose");
            if (closeButtonTransform != null)
            {
                closeButton = closeButtonTransform.gameObject;
            }
            dontPromptAgainGo = transform.Find("anchor/tips_dont_prompt_again").gameObject;
            Utils.BindButton(transform, "anchor/btnOK", OnbtnOk);
            Utils.BindButton(transform, "anchor/btnCancel", OnbtnCancel);
            Utils.BindButton(transform, "anchor/btnClose", OnBtnClose);
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "se_effect_pop");

            DelBackKey();
        }

        public void OnDestroy()
        {

            if (_destroyCallback != null)
            {
                _destroyCallback();
            }

        }

        public void OnbtnOk()
        {
            if (_callback1 != null)
            {
                _callback1();
            }
            // callback3 runs after callback1 and receives whether the toggle was on.
            if (_callback3 != null)
            {
                _callback3(toggle.isOn);
            }
            RemoveCallBack();
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "se_click_common");
            Destroy(gameObject);
        }

        /// <summary>
        /// Close runs none of the user callbacks; only a destroy callback set by ShowWithDestroy
        /// still runs from OnDestroy.
        /// </summary>
        public void OnBtnClose()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "se_click_close_sure");
            RemoveCallBack();
            Destroy(gameObject);
        }

        public void OnbtnCancel()
        {
            if (_callback2 != null)
            {
                _callback2();
            }
            if (_callback3 != null)
            {
                _callback3(toggle.isOn);
            }
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "se_click_common");
            RemoveCallBack();
            Destroy(gameObject);
        }



        public void Show(string detail)
        {
            tips.text = Config.Str(detail);

            // Single-button layout: OK moves to (0, -60), and Cancel and the don't-prompt-again
            // row are hidden.
            btnOk.transform.localPosition = new Vector3(0, -60, 0);
            btnCancel.gameObject.SetActive(false);
            dontPromptAgainGo.SetActive(false);
        }

        public void Show(MessageCallback callback, string detail)
        {
            // Removing first and then adding keeps a delegate from being stored twice, so calling
            // Show(f, ...) twice leaves f in the list once. On a null field, += simply assigns.
            if (_callback1 != null)
            {
                _callback1 -= callback;
            }
            _callback1 += callback;

            tips.text = Config.Str(detail);

            btnOk.transform.localPosition = new Vector3(0, -60, 0);
            btnCancel.gameObject.SetActive(false);
            dontPromptAgainGo.SetActive(false);
        }

        public void ShowWithDestroy(MessageCallback callback, string detail, MessageCallback destroyCallback)
        {
            // Replaces any earlier destroy callback rather than adding to it.
            _destroyCallback = destroyCallback;
            Show(callback, detail);
        }

        public void ShowWithDestroy(MessageCallback callback, MessageCallback callback2, string detail, MessageCallback destroyCallback)
        {
            _destroyCallback = destroyCallback;
            Show(callback, callback2, detail);
        }

        /// <summary>
        /// Two-button form: button positions and Cancel's visibility are left as they are, and only
        /// the toggle row is hidden.
        /// </summary>
        public void Show(MessageCallback callback1, MessageCallback callback2, string detail)
        {
            if (_callback1 != null)
            {
                _callback1 -= callback1;
            }
            _callback1 += callback1;
            if (_callback2 != null)
            {
                _callback2 -= callback2;
            }
            _callback2 += callback2;
            
            tips.text = Config.Str(detail);
            dontPromptAgainGo.SetActive(false);
        }

        public void Show(MessageCallback callback1, MessageCallback callback2, string detail, string textOk, string textCancel,bool showClose=true)
        {
            Show(callback1, callback2, detail);
            btnOkText.text = Config.Str(textOk);
            btnOkTextPro.text= Config.Str(textOk);
            btnCancelTextPro.text= Config.Str(textCancel);

            // With showClose false, the close button keeps its current state rather than being
            // hidden.
            if (showClose && closeButton != null)
            {
                closeButton.SetActive(true);
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one leaves the don't-prompt-again row alone and sets
        /// its label, so callback3 can receive the toggle state.
        /// </summary>
        public void Show(MessageCallback callback1, MessageCallback callback2, MessageCallback2 callback3, string detail)
        {
            if (_callback1 != null)
            {
                _callback1 -= callback1;
            }
            _callback1 += callback1;
            if (_callback2 != null)
            {
                _callback2 -= callback2;
            }
            _callback2 += callback2;
            if (_callback3 != null)
            {
                _callback3 -= callback3;
            }
            _callback3 += callback3;
            tips.text = Config.Str(detail);
            tips2.text = Config.Str("string_buzaitishi");
        }

        public void ShowWithChangeBtnText(MessageCallback callback1, MessageCallback callback2, string detail, string text)
        {
            if (_callback1 != null)
            {
                _callback1 -= callback1;
            }
            _callback1 += callback1;
            if (_callback2 != null)
            {
                _callback2 -= callback2;
            }
            _callback2 += callback2;
            
            tips.text = Config.Str(detail);
            // Sets both OK labels, the Text one and the TextMeshPro one.
            btnOkText.text = Config.Str(text);
            btnOkTextPro.text= Config.Str(text);
            dontPromptAgainGo.SetActive(false);
        }

        void RemoveCallBack()
        {
            if (_callback1 != null)
            {
                // Subtracting a delegate's whole invocation list from itself yields null; for
                // example, f + g minus f + g leaves nothing, so every handler is dropped before
                // the dialog is destroyed.
                _callback1 -= _callback1;
            }
            if (_callback2 != null)
            {
                _callback2 -= _callback2;
            }
            if (_callback3 != null)
            {
                _callback3 -= _callback3;
            }
        }
    }
}
