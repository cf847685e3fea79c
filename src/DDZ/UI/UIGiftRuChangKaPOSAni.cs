/*
 * Plays a short entry-card animation window. Awake starts a sound, wires the buttons and schedules
 * CloseSelf to close the window after RoomMgr.clearTime seconds. InitViewByData shows the node
 * matching the card kind passed in a RuChangKaType. InitUi binds the five node fields from the
 * runtime component list. No events are subscribed, so the timed CloseSelf is the only closing
 * path in this code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using UniFramework.Event;

namespace DDZ.UI
{
    /// <summary>
    /// View data carrying the card-kind key. Its default empty string makes InitViewByData return
    /// without touching any node.
    /// </summary>
    public class RuChangKaType : UIBaseViewData
    {
        public string kaType = "";
        
        public override void ClearData()
        { }
    }


    public class UIGiftRuChangKaPOSAni : UIBaseView
    {
        public GameObject m_dashi_GameObject;
        public GameObject m_dianfeng_GameObject;
        public GameObject m_paiyou_GameObject;
        public GameObject m_wangzhe_GameObject;
        public GameObject m_xingyao_GameObject;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        /// <summary>
        /// Fields are taken from successive CurrentObject() calls after Reset(). The `as` cast
        /// gives null instead of throwing when an object has another type, so a mismatch shows up
        /// later as a null reference in InitViewByData.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            
            m_dashi_GameObject = ui.CurrentObject() as GameObject; 
            m_dianfeng_GameObject = ui.CurrentObject() as GameObject; 
            m_paiyou_GameObject = ui.CurrentObject() as GameObject; 
            m_wangzhe_GameObject = ui.CurrentObject() as GameObject; 
            m_xingyao_GameObject = ui.CurrentObject() as GameObject; 
        }


        /// <summary>
        /// RegisterButton replaces this with the runtime component's button list.
        /// </summary>
        List<MButton>       ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ui.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                var mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                var mButton = ButtonList[index];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #region View
        protected override void Awake()
        {
            base.Awake();
            // Invoke finds CloseSelf by its name string, so renaming that method stops the
            // auto-close without any compile error.
            Invoke("CloseSelf", RoomMgr.Instance.clearTime);
            RegisterButton();
            
            SoundMgr.Instance.PlayWavVoice("posEffect_audio");
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            // The direct cast throws InvalidCastException if a different view-data type is passed.
            RuChangKaType data = (RuChangKaType)viewData;
            if (string.IsNullOrEmpty(data.kaType))
                return;

            // Each node's active state comes from its own comparison, so at most one node is shown
            // and an unknown key hides all five. string.Equals here is ordinal and case-sensitive,
            // so "DaShi" matches nothing.
            m_dashi_GameObject.SetActiveEx(data.kaType.Equals("dashi"));
            m_dianfeng_GameObject.SetActiveEx(data.kaType.Equals("dianfeng"));
            m_paiyou_GameObject.SetActiveEx(data.kaType.Equals("paiyou"));
            m_wangzhe_GameObject.SetActiveEx(data.kaType.Equals("wangzhe"));
            m_xingyao_GameObject.SetActiveEx(data.kaType.Equals("xingyao"));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        #endregion

        #region event

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {
            
        }
        #endregion

        #region button
        public void CloseSelf()
        {
            DDZUIMgr.Instance.CloseWindow<UIGiftRuChangKaPOSAni>(true);
        }

        #endregion

    }
}
