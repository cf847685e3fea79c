// Stand-in for QFramework UIKit's UIPanel: a panel that UIKit opens (OnInit, then OnOpen) and that closes itself
// (OnClose, then its object is destroyed).
using System;
using UnityEngine;

namespace QFramework
{
    public abstract class UIPanel : MonoBehaviour
    {
        protected IUIData mUIData;
        bool closed;

        internal void Open(IUIData uiData, Action opened)
        {
            mUIData = uiData;
            OnInit(uiData, () =>
            {
                OnOpen(uiData);
                OnShow();
                opened?.Invoke();
            });
        }

        public void CloseSelf()
        {
            if (closed) return;
            closed = true;
            OnClose();
            ClearUIComponents();
            Destroy(gameObject);
        }

        protected virtual void ClearUIComponents() { }
        protected virtual void ProcessMsg(int eventId, QMsg msg) { }
        protected virtual void OnInit(IUIData uiData = null) { }

        protected virtual void OnInit(IUIData uiData, Action callback)
        {
            OnInit(uiData);
            callback?.Invoke();
        }

        protected virtual void OnOpen(IUIData uiData = null) { }
        protected virtual void OnShow() { }
        protected virtual void OnHide() { }
        protected abstract void OnClose();
    }
}
