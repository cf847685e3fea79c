/*
 * Shows a confirm or cancel dialog built from the "ddz_popup" prefab in Resources. ShowDDZPopup
 * instantiates it, and initView caches the child widgets, which must happen before Bind, SetTitle
 * or SetContent. Any button press clears every listener, runs its callback, then scales the
 * content to zero over 0.2 s and destroys the dialog.
 */
using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Event = Spine.Event;

namespace PluginGameCore
{
    public class DDZUIPopup : MonoBehaviour
    {
        private Button btn_x;
        private Button cancelBtn;
        private Button confirmBtn;

        private Text content;
        private Text title;

        private Transform contentRoot;

        public static void ShowDDZPopup(string title, string content, Transform parent, Action confirm, Action cancel)
        {
            // The prefab must carry a DDZUIPopup component, or the next line returns null.
            var gameObject = Resources.Load<GameObject>("ddz_popup");
            var go = Instantiate(gameObject);
            var popup = go.GetComponent<DDZUIPopup>();
            popup.initView();

            // The cancel action is also bound to the close button, so closing acts like
            // cancelling.
            popup.Bind(confirm, cancel, cancel);
            popup.SetTitle(title);
            popup.SetContent(content);

            if (parent != null)
            {
                // Passing false keeps the prefab's local position, scale and rotation under the
                // new parent. With no parent the dialog stays at the scene root.
                popup.transform.SetParent(parent, false);
            }
        }

        public void initView()
        {
            Debug.Log("---------------------------------------------------------");
            var ContentRoot = transform.Find("ContentRoot");
            contentRoot = ContentRoot;
            content = ContentRoot.Find("UIWindowSmall/ContentRoot/NoticeInfo")
                .GetComponent<Text>();
            title = ContentRoot.Find("UIWindowSmall/ContentRoot/BgParent/WinTitle")
                .GetComponent<Text>();
            btn_x = ContentRoot.Find("UIWindowSmall/ContentRoot/btn_x")
                .GetComponent<Button>();
            cancelBtn = ContentRoot.Find("CancelBtn").GetComponent<Button>();
            confirmBtn = ContentRoot.Find("ConfirmBtn").GetComponent<Button>();
        }

        private void RemoveAllListeners()
        {
            btn_x.onClick.RemoveAllListeners();
            cancelBtn.onClick.RemoveAllListeners();
            confirmBtn.onClick.RemoveAllListeners();
        }

        public void Bind(Action confirm, Action cancel, Action exit)
        {
            // Clearing first keeps a second Bind from adding to the listeners bound earlier.
            RemoveAllListeners();

            BindCallback(0, confirmBtn, confirm);

            BindCallback(0, cancelBtn, cancel);
            BindCallback(0, btn_x, exit);
        }

        private void BindCallback(int index, Button button, Action callback)
        {
            button.onClick.AddListener(() =>
            {
                // Removing every listener before the callback runs means a second tap during the
                // close animation fires nothing.
                RemoveAllListeners();

                if (callback != null)
                    callback();

                Close();
            });
        }

        public void SetTitle(string str)
        {
            title.text = str;
        }

        public void SetContent(string str)
        {
            content.text = str;
        }

        void Close()
        {
            // The whole popup object is destroyed once the scale-down tween completes.
            contentRoot.DOScale(0f, 0.2f).OnComplete(() => { Destroy(gameObject); });
        }
    }
}
