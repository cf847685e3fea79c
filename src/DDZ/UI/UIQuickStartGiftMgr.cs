/*
 * Decides which quick-start gift window to open, close or check, based on how many bundles
 * quickStartBundle holds. A null list makes OpenWindow do nothing and IsActiveWindow return false.
 * A count of exactly 1 picks UIQuickStartGiftView, and any other count, 0 included, picks
 * UIQuickStartGiftTwoView. Init runs the register hooks and Destroy runs the unregister hooks in
 * reverse order; all four hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class UIQuickStartGiftMgr : MonoSingleton<UIQuickStartGiftMgr>
    {

        /// <summary>
        /// Set from outside and null until then; OpenWindow and IsActiveWindow pick the same window
        /// type from its Count.
        /// </summary>
        public List<QuickStartBundle> quickStartBundle = null;

        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
        }

        private void UnRegisterMsg()
        {
        }

        public void RegisterEvent()
        {
        }

        public void UnRegisterEvent()
        {
        }

        public void OpenWindow(System.Action<UIBaseView> opencallback = null)
        {
            if (quickStartBundle == null)
                return;
            if (quickStartBundle.Count == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIQuickStartGiftView>(opencallback);
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIQuickStartGiftTwoView>(opencallback);
                }
        }

        /// <summary>
        /// Chooses by index, not by the list: 0 closes the single-bundle view and 1 the two-bundle
        /// view, each only when DDZUIMgr reports it active; other indices do nothing.
        /// </summary>
        public void CloseWindow(int index = 0)
        {
            if (index == 0 && MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIQuickStartGiftView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIQuickStartGiftView>();
            }
            if (index == 1 && MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIQuickStartGiftTwoView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIQuickStartGiftTwoView>();
            }
        }

        public bool IsActiveWindow()
        {
            if (quickStartBundle == null)
                return false;
            if (quickStartBundle.Count == 1)
            {
                return MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIQuickStartGiftView>();
            }
            else
            {
                return MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIQuickStartGiftTwoView>();
            }
        }
    }
}
