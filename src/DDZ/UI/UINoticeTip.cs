/*
 * Fills in and shows one shared prompt object with either a single button or a left/right pair.
 * Every button is routed to a callback stored by the latest show call. Both public show methods go
 * through Show, which rewrites the title and content and rebinds all four buttons. They then
 * choose which panel is active and overwrite the three stored callbacks. The listeners read the
 * fields at click time, so a second show before a click replaces the earlier callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// The prompt with one or two buttons. Main sets UIGameObject to the instance of the
    /// UINoticeTip prefab; a click on a button hides the prompt, then runs that button's callback.
    /// </summary>
    public class UINoticeTip : MonoSingleton<UINoticeTip>
    {
        public GameObject UIGameObject;

        /// <summary>
        /// These are read when a button is clicked, not when it is bound. The single button and the
        /// right button both fire confirmAction.
        /// </summary>
        private Action confirmAction;
        private Action cancelAction;
        private Action closeAction;

        public void ShowOneButtonTip(string title, string content, string btnText, Action confirm = null, Action close = null, bool isTop = false)
        {
            Show(title, content, isTop);
            Panel("OneButton").SetActive(true);
            Panel("TwoButton").SetActive(false);
            SetText("OneButton/Button/Text", btnText);
            confirmAction = confirm;
            cancelAction = null;
            closeAction = close;
        }

        public void ShowTwoButtonTip(string title, string content, string leftBtnText, string rightBtnText, Action leftAction = null, Action rightAction = null, Action close = null, bool isTop = false)
        {
            Show(title, content, isTop);
            Panel("OneButton").SetActive(false);
            Panel("TwoButton").SetActive(true);
            SetText("TwoButton/LeftButton/Text", leftBtnText);
            SetText("TwoButton/RightButton/Text", rightBtnText);
            // The left button maps to cancelAction and the right button to confirmAction.
            cancelAction = leftAction;
            confirmAction = rightAction;
            closeAction = close;
        }

        public void HideTip()
        {
            if (UIGameObject != null)
                UIGameObject.SetActive(false);
        }

        private void Show(string title, string content, bool isTop)
        {
            SetText("Title", title);
            SetText("Content", content);
            Listen("OneButton/Button", () => Click(confirmAction));
            Listen("TwoButton/LeftButton", () => Click(cancelAction));
            Listen("TwoButton/RightButton", () => Click(confirmAction));
            Listen("CloseButton", () => Click(closeAction));
            // With isTop, the prompt moves last among its siblings, so it draws above them.
            if (isTop)
                UIGameObject.transform.SetAsLastSibling();
            UIGameObject.SetActive(true);
        }

        private void Click(Action action)
        {
            // Hiding happens before the callback runs, so a callback can open a new prompt without
            // it being hidden again.
            HideTip();
            action?.Invoke();
        }

        private GameObject Panel(string path)
        {
            return Child(path).gameObject;
        }

        private Transform Child(string path)
        {
            return UIGameObject.transform.Find(path);
        }

        private void SetText(string path, string value)
        {
            Child(path).GetComponent<Text>().text = value;
        }

        private void Listen(string path, UnityEngine.Events.UnityAction action)
        {
            // RemoveAllListeners keeps repeated shows from stacking handlers on the same button.
            Button button = Child(path).GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(action);
        }
    }
}
