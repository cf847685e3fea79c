/*
 * Rating prompt window that offers a good-comment button and a bad-comment button, with an
 * optional reward bubble, all filled from DDZFiveStarMgr.GoodCommentData. Awake wires every
 * MButton from UIRuntimeComponents into OnButtonClick and fills the texts; OnDestroy unwires them
 * and resets the manager's hasPopWnd flag. Clicks are routed by eventID. The good button sends the
 * player to the store page and sets hasJump, so when the app returns from the background the
 * reward request is sent and the window closes.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ
{
    public class UIFiveStarView : UIAniBaseView
    {
        [HideInInspector] public Text m_BadCommentText_Text;
        [HideInInspector] public Text m_GoodCommentText_Text;
        [HideInInspector] public GameObject m_ButtonBadComment_GameObject;
        [HideInInspector] public Text m_BubbleTip_Text;
        [HideInInspector] public RectTransform m_qipao_RectTransform;

        private enum MButtonEventID
        {
            ButtonClose = 1, //关闭按钮
            ButtonBadComment = 2, //吐槽按钮
            ButtonGoodComment = 3, //已经好评按钮
        }

        #region 初始化UI组件

        /// <summary>
        /// Set only when the good-comment button sends the player to the store; the reward check on
        /// resume reads it.
        /// </summary>
        bool hasJump = false;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
// 按钮列表
        private List<MButton> ButtonList = new List<MButton>();

        public void InitUi()
        {
            UIRuntimeComponents uc = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds the component's cursor, so each CurrentObject call returns the next
            // stored object. The order of these reads must match the order in which the objects
            // are stored.
            uc.Reset();
            m_BadCommentText_Text = uc.CurrentObject() as Text;
            m_GoodCommentText_Text = uc.CurrentObject() as Text;
            m_ButtonBadComment_GameObject = uc.CurrentObject() as GameObject;
            m_BubbleTip_Text = uc.CurrentObject() as Text;
            m_qipao_RectTransform = uc.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// 获得按钮列表
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so AddButtonListener finds each
            // button already present, and the Clear in UnRegisterButton empties the component's
            // list too.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 取消按钮列表
        /// </summary>
        private void UnRegisterButton()
        {
            // Iterating backwards keeps the remaining indices valid while RemoveButtonListener
            // removes items from the same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
// 为按钮添加事件
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing first ensures that repeated registration leaves a single OnButtonClick
                // handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 获取按钮监听，移除按钮时用
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();

            RegisterButton();
            InitView();
        }

        /// <summary>
        /// 当对象销毁时，由Mono调用
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            UnRegisterButton();
            // Reset on destroy, so the manager treats the prompt as no longer shown.
            DDZFiveStarMgr.Instance.hasPopWnd = false;
        }

        private void InitView()
        {
            // Calls the base initView directly, so InitUi does not run here; the text and object
            // fields must already be set.
            base.initView();
            GAManager.Instance.track("fiveStarShow");

            GoodComment baseInitGoodCommentData = DDZFiveStarMgr.Instance.GoodCommentData;
            // The bad-comment button is hidden on the XIAOMI channel and when leftButton is empty;
            // a null data object also counts as empty through the ?. operator.
            if (AppInfoManager.Instance.GetChannelName().Equals(nameof(ChannelTypes.XIAOMI)) ||
                string.IsNullOrEmpty(baseInitGoodCommentData?.leftButton))
            {
                m_ButtonBadComment_GameObject.gameObject.SetActiveEx(false);
            }

            if (baseInitGoodCommentData != null)
            {
                m_GoodCommentText_Text.text = baseInitGoodCommentData.rightButton;
                m_BadCommentText_Text.text = baseInitGoodCommentData.leftButton;

                // The bubble appears only when reward tips exist. The text layout is rebuilt
                // before its container, so the bubble fits the new text in the same frame.
                if (!string.IsNullOrEmpty(baseInitGoodCommentData.rewardTips))
                {
                    m_qipao_RectTransform.gameObject.SetActiveEx(true);
                    m_BubbleTip_Text.text = baseInitGoodCommentData.rewardTips;

                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_BubbleTip_Text.GetComponent<RectTransform>());
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipao_RectTransform);
                }
            }
        }

        private void OnClickClose()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UIFiveStarView>();

            // Closing clears the manager's data, while the bad-comment path leaves it in place.
            DDZFiveStarMgr.Instance.ClearData();

            string[] mergeParam =
            {
                "card1", AppInfoManager.Instance.GetChannelName(), "card2", "click_close"
            };
            GAManager.Instance.track(GAManager.EventType.game, "GoodComments", mergeParam);
        }

        private void OnClickGoodFeedback()
        {
            string[] mergeParam =
            {
                "card1", AppInfoManager.Instance.GetChannelName(), "card2", "click_ good"
            };
            GAManager.Instance.track(GAManager.EventType.game, "GoodComments", mergeParam);

            DDZFiveStarMgr.Instance. SendReqNotifyRecordTime();
            // Set before leaving for the store, so the next return to the foreground can grant the
            // reward.
            hasJump = true;
            DDZFiveStarMgr.Instance.GoToAppStoreComment();
        }

        private void OnClickBadFeedback()
        {
            string[] mergeParam =
            {
                "card1", AppInfoManager.Instance.GetChannelName(), "card2", "click_comment"
            };
            GAManager.Instance.track(GAManager.EventType.game, "GoodComments", mergeParam);

            // Swaps this window for the tip view without clearing the manager's data.
            DDZUIMgr.Instance.CloseWindow<UIFiveStarView>();
            DDZUIMgr.Instance.OpenWindow<UIFiveStarTipView>();
        }

        private void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                QDebug.Log("切到后台了！！ Application enter background!!!");
            }
            else
            {
                QDebug.Log("切回前台了！！ Application come back from background!!!");

                // Requires both a store jump and a reward flag on the data. hasJump is cleared
                // first, so the reward request goes out once per jump.
                if (hasJump && DDZFiveStarMgr.Instance.GoodCommentData.haveRewards)
                {
                    hasJump = false;

                    GAManager.Instance.track("fiveStarReward");
                    DDZUIMgr.Instance.CloseWindow<UIFiveStarView>();
                    DDZFiveStarMgr.Instance.SendReqNotifyGetReward();
                    DDZFiveStarMgr.Instance.ClearData();
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // Base handling runs before the repeat-click guard, so it also sees clicks that are
            // then ignored here.
            base.OnButtonClick(mButton);

            // 判断按钮是否已经被点击过，如果点击过，则不再处理（防止重复点击）
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // eventID 1 maps to close, 2 to the bad comment and 3 to the good comment; any other
            // id does nothing.
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;

            switch (eventID)
            {
                case MButtonEventID.ButtonClose:
                    OnClickClose();
                    break;
                case MButtonEventID.ButtonBadComment:
                    OnClickBadFeedback();
                    break;
                case MButtonEventID.ButtonGoodComment:
                    OnClickGoodFeedback();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
