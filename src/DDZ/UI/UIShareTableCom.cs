/*
 * Shows an offer to use a table background shared by another player, plus thank-you banners. Awake
 * binds fields from UIRuntimeComponents, hides both panels, routes the runtime button list to
 * OnButtonClick and listens for table-background clicks; OnDestroy undoes the buttons and the
 * event. ShowTipCom reads TableManager's share result, loads the item picture and may start a
 * countdown that hides the offer when it ends. Pressing the use button asks TableManager to apply
 * the shared background and broadcasts the kind id. ShowThankTip writes one message into four
 * labels and hides them 3 s later.
 */
using System;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIShareTableCom : DDZMonoBehaviour
    {
        /// <summary>
        /// Buttons whose clicks are routed to OnButtonClick; RegisterButton replaces this with the
        /// runtime component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        #region UI

        public Image m_pic_Image;

        public GameObject m_shareRoot_GameObject;
        public Text m_tip_Text;

        public GameObject m_thankRoot_GameObject;
        public Text m_leftTip_Text;
        public Text m_rightTip_Text;
        public Text m_upTip_Text;
        public Text m_myTip_Text;

        public QUICountdown m_tip_QUICountdown;

        #endregion

        #region DATA

        /// <summary>
        /// Seconds left on the offer, copied from the share result's timeout and passed to the
        /// countdown.
        /// </summary>
        private int _leftTime;

        #endregion

        /// <summary>
        /// Values matched against MButton.eventID; btn_use is the only case handled.
        /// </summary>
        enum MButtonEventID
        {
            btn_use = 1
        }

        #region GENERATE

        public void InitUi()
        {
            // After Reset, the same CurrentObject call fills each field in turn, so the fields
            // depend on the order of these lines. An as cast yields null when an object is not of
            // the field's type.
            var rc = gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            m_pic_Image = rc.CurrentObject() as Image;
            m_shareRoot_GameObject = rc.CurrentObject() as GameObject;
            m_tip_Text = rc.CurrentObject() as Text;
            m_thankRoot_GameObject = rc.CurrentObject() as GameObject;
            m_leftTip_Text = rc.CurrentObject() as Text;
            m_rightTip_Text = rc.CurrentObject() as Text;
            m_upTip_Text = rc.CurrentObject() as Text;
            m_myTip_Text = rc.CurrentObject() as Text;
            m_tip_QUICountdown = rc.CurrentObject() as QUICountdown;
        }

        void RegisterButton()
        {
            var rc = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the runtime component's own list, so AddButtonListener's
            // Contains check finds each item and only rewires its listener.
            ButtonList = rc.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var item = ButtonList[i];
                AddButtonListener(item);
            }
        }

        void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes each item from this same
            // list, which is also the runtime component's list.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var item = ButtonList[i];
                RemoveButtonListener(item);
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

                // Clearing listeners first leaves exactly one OnButtonClick handler even if a
                // button is added twice.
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

        public void OnButtonClick(MButton mButton)
        {
            if(mButton == null) return;
            if(mButton.HasBeenClicked()) return;
            if (mButton.eventID == (int)MButtonEventID.btn_use)
            {
                // Order: request the shared background, hide the offer, then broadcast the kind id
                // so the table changes. The broadcast happens only when a share result exists and
                // its kind id is not -1.
                SendUseTableBgMsg();
                HideTipCom();

                if (MonoSingleton<TableManager>.Instance.tableShareWndResult != null &&
                    MonoSingleton<TableManager>.Instance.tableShareWndResult.tableKindId != -1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP,MonoSingleton<TableManager>.Instance.tableShareWndResult.tableKindId);
                }
            }
        }

        #region life cycle

        protected void Awake()
        {
            // Fields must be bound before InitView, which hides the panels through them.
            InitUi();
            InitView();

            RegisterButton();

            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_CLICK_TABLE_BG, HideTipCom);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CLICK_TABLE_BG, HideTipCom);
        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        #endregion

        #endregion

        #region Listener

        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        #endregion

        public void InitView()
        {
            // Resets the timer and hides both panels.
            _leftTime = 0;
            HideTipCom();
            HideThankTip();
        }

        public void SetView()
        {
        }
        
        private void SendUseTableBgMsg()
        {
            GameCommon.ColorDebug("tester say 发送立即体验消息");
            MonoSingleton<TableManager>.Instance.UseOtherShareBg();
        }

        public void HideTipCom()
        {
            m_shareRoot_GameObject.SetActiveEx(false);
        }

        public void ShowTipCom()
        {
            // Without a share result nothing changes. A kind id of -1 hides the offer instead of
            // showing it.
            var tsResult = MonoSingleton<TableManager>.Instance.tableShareWndResult;
            if (tsResult == null)
            {
                return;
            }
            _leftTime = tsResult.timeout;
            if (MonoSingleton<TableManager>.Instance.tableShareWndResult.tableKindId != -1)
            {
                InitCountDown();
                // Kind id 12 gives the key "item:12"; the same form is used to load the picture
                // and to look up the name.
                string item = string.Format("item:{0}",
                    MonoSingleton<TableManager>.Instance.tableShareWndResult.tableKindId);
                GameCommon.LoadImageByItemId(m_pic_Image, "item", item, "imagePath", null, ImageSizeType.NativeSizeScale);
                m_shareRoot_GameObject.SetActiveEx(true);
            }
            else
            {
                m_shareRoot_GameObject.SetActiveEx(false);
            }
        }

        private void InitCountDown()
        {
            if (MonoSingleton<TableManager>.Instance.tableShareWndResult.tableKindId != -1)
            {
                string path = string.Format("item:{0}", MonoSingleton<TableManager>.Instance.tableShareWndResult.tableKindId);
                string name;
                // The countdown starts only if the item has a "noUnitName" entry. Otherwise the
                // offer is shown with no countdown, so CountDownTimeFinish never hides it.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out name, path, "noUnitName"))
                {
                    m_tip_QUICountdown.InitUI("", "", 3);
                    m_tip_QUICountdown.SetLeftAndRightStr("分享" + name + "牌桌(", "s)", "0");
                    // Counts _leftTime seconds in SS format between the prefix and "s)", then
                    // calls CountDownTimeFinish.
                    m_tip_QUICountdown.Play(this._leftTime, CountdownFormat.SS, -1, CountDownTimeFinish);
                }
            }
            
        }

        private void CountDownTimeFinish(object param)
        {
            HideTipCom();
        }

        public void ShowThankTip()
        {
            var utsBgResult = MonoSingleton<TableManager>.Instance.useOtherShareBgResult;
            if (utsBgResult == null)
            {
                return;
            }
            // The fixed thank-you text is used when the name lookup fails. Otherwise the message
            // names the sharer on the first line and the item on the second.
            string path = string.Format("item:{0}", MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tableKindId);
            string thankStr = "感谢大佬分享的牌桌";
            string name;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out name, path, "noUnitName"))
            {
                thankStr = "感谢 " + utsBgResult.fromUserName + " 分享的牌桌\n" + name;
            }
            m_leftTip_Text.text = thankStr;
            m_rightTip_Text.text = thankStr;
            m_upTip_Text.text = thankStr;
            m_myTip_Text.text = thankStr;
            m_thankRoot_GameObject.SetActiveEx(true);
            // All four labels sit under one root, hidden after 3 s. Calling again within 3 s
            // schedules another hide without cancelling the earlier one.
            GameCommon.DelayCallBack(3f, HideThankTip);
        }

        public void HideThankTip()
        {
            m_thankRoot_GameObject.SetActiveEx(false);
        }
    }
}
