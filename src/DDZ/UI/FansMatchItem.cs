/*
 * Shows one fan match in a recycled scroller cell: SetDate fills in the name, avatar, title and a
 * layout chosen by the match state, and for states 1 to 3 it starts a countdown coroutine that
 * ticks once per second. States 1 to 4 show the match panel with prize pool and play mode, while
 * states 0 and 5 show the empty panel. The sign button opens the sign-up window and the rank
 * button asks the manager for rankings, both using the data last passed to SetDate.
 * RefreshCellView reloads that data from the manager's list by dataIndex.
 */
namespace DDZ.UI
{
    using DG.Tweening;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class FansMatchItem : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        public URLRawImage m_Img_URLRawImage;
        public Text m_anchorName_Text;
        /// <summary> 奖池金币数</summary>
        public Text m_goldCount_Text;
        public Text m_matchName_Text;
        /// 比赛状态
        public Text m_state_Text;
        public Text m_playerCount_Text;
        public UISoundButton m_signBtn_UISoundButton;
        public UISoundButton m_rankBtn_UISoundButton;
        public UISoundButton m_unSignBtn_UISoundButton;
        public RectTransform m_noMatch_RectTransform;
        public RectTransform m_match_RectTransform;
        public RectTransform m_matchNode_RectTransform;
        public Text m_playMode_Text;
        public Text m_signTime_Text;
        bool isInit;
        /// <summary>
        /// Data last bound in SetDate; SignBtn, RankBtn and ShowTime read from it, so it is null
        /// until the first SetDate.
        /// </summary>
        private FansMatchListInfo curData;
        /// <summary>
        /// Handle of the running countdown; SetDate stops it first so a reused cell never keeps
        /// ticking the previous match's timer into m_signTime_Text.
        /// </summary>
        public Coroutine coroutine;
        #region UI

        /// <summary>
        /// References are read in a fixed order from UIRuntimeComponents, so these assignments must
        /// match the order stored on the component; inserting or reordering one shifts every later
        /// field.
        /// </summary>
        public void InitUi()
        {
            /// 首先获取组件
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            /// 重置一下循环使用的一个下标
            mComponents.Reset();
            /// 依次进行获取
            m_anchorName_Text = mComponents.CurrentObject() as Text;
            m_goldCount_Text = mComponents.CurrentObject() as Text;
            m_matchName_Text = mComponents.CurrentObject() as Text;
            m_state_Text = mComponents.CurrentObject() as Text;
            m_signBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_rankBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_noMatch_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_match_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_Img_URLRawImage = mComponents.CurrentObject() as URLRawImage;
            m_unSignBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_matchNode_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_playMode_Text = mComponents.CurrentObject() as Text;
            m_signTime_Text = mComponents.CurrentObject() as Text;
        }

        #endregion UI


        public void Awake()
        {
            // InitUi must run first, because RegisterButtonsEvent attaches listeners to the button
            // references it fills in.
            InitUi();
            RegisterButtonsEvent();
        }


        public void OnDestroy()
        {
            UnRegisterButtonsEvent();
        }

        private void OnEnable()
        { }

        private void OnDisable()
        { }




        #region 按钮事件

        // 按钮事件
        private void RegisterButtonsEvent()
        {
            // Clearing before adding keeps a single handler on each button even if registration
            // runs more than once.
            m_signBtn_UISoundButton.RemoveAllListeners();
            m_signBtn_UISoundButton.AddListener(SignBtn, playSfx: true);
            m_rankBtn_UISoundButton.RemoveAllListeners();
            m_rankBtn_UISoundButton.AddListener(RankBtn, playSfx: true);
        }

        private void UnRegisterButtonsEvent()
        { }

        #endregion


        #region 数据处理

        public void SetDate(FansMatchListInfo data)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            curData = data;
            m_anchorName_Text.text = data.name.Substring(0, Math.Min(6, data.name.Length)); // 最多显示6个字符
            m_matchName_Text.text = data.matchInfo.title;
            if (string.IsNullOrEmpty(data.avatar))
            {
                m_Img_URLRawImage.ClearImgUrl();
            }
            m_Img_URLRawImage.ImgUrl = data.avatar;
            // Cleared so that states without a timer (0, 4, 5) don't show a stale value left from
            // earlier data on this recycled cell.
            m_signTime_Text.text = "";
            var state = data.matchInfo.state;
            // States 1 to 4 show the match panels and 0 or 5 show the no-match panel, so any other
            // state value hides all three.
            m_match_RectTransform.gameObject.SetActiveEx(state >= 1 && state <= 4);
            m_matchNode_RectTransform.gameObject.SetActiveEx(state >= 1 && state <= 4);
            m_noMatch_RectTransform.gameObject.SetActiveEx(state == 0 || state == 5);
            if (state >= 1 && state <= 4)
            {
                m_goldCount_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.matchInfo.poolChips);
                // Sign-up is offered only while registration is open (1), and ranking only once
                // the match has ended (4).
                m_signBtn_UISoundButton.gameObject.SetActiveEx(state == 1);
                m_rankBtn_UISoundButton.gameObject.SetActiveEx(state == 4);
                switch (state)
                {
                    case 1:
                        // Each label carries the player count, e.g. playerCount 12 in state 1
                        // gives a yellow "报名中(12人)"; only states 1 to 3 start a countdown.
                        m_state_Text.text = string.Format("<color=#FFF963>报名中({0}人)</color>", data.matchInfo.playerCount);
                        ShowTime();
                        break;
                    case 2:
                        m_state_Text.text = string.Format("<color=#FFFFFF>准备中({0}人)</color>", data.matchInfo.playerCount);
                        ShowTime();
                        break;
                    case 3:
                        m_state_Text.text = string.Format("<color=#FFFFFF>比赛中({0}人)</color>", data.matchInfo.playerCount);
                        ShowTime();
                        break;
                    case 4:
                        m_state_Text.text = "<color=#81F7DD>已结束</color>";
                        break;
                    default:
                        break;
                }
                m_playMode_Text.text = FansMatchManager.Instance.PlayModeNameDic[data.matchInfo.playMode];
            }
            // Shown for every state except 1 and 4, which show the sign or the rank button
            // instead.
            m_unSignBtn_UISoundButton.gameObject.SetActiveEx(state == 0 || state == 2 || state == 3 || state == 5);
        }
        private void ShowTime()
        {
            // Counts down from leftSeconds as received at bind time; the handle is kept so the
            // next SetDate can stop it.
            coroutine = StartCoroutine(SignTime(curData.matchInfo.leftSeconds));
        }

        IEnumerator SignTime(long closeSec)
        {
            // Shows i as MM:SS each second, with minutes taken modulo 60, e.g. 125 gives "02:05";
            // with closeSec of 0 or less the loop is skipped and the request below is sent at
            // once.
            for (var i = closeSec; i > 0; i--)
            {
                var sec = i;
                var ss = sec % 60;
                var mm = sec / 60 % 60;
                string strSS = ss < 10 ? "0" + ss : ss.ToString();
                string strMM = mm < 10 ? "0" + mm : mm.ToString();
                m_signTime_Text.text = strMM + ":" + strSS;
                yield return new WaitForSeconds(1);
            }
            // Reached only if the coroutine was not stopped first, i.e. the cell was not rebound
            // before the countdown hit zero.
            FansMatchManager.Instance.SendMsgAnchorListInfo();
        }


        public void SignBtn()
        {
            // The sign-up window gets the bound match's room, anchor and title as its open
            // argument.
            FansMatchSignData signData = new FansMatchSignData();
            signData.roomId = curData.matchInfo.roomId;
            signData.anchorId = curData.matchInfo.anchorId;
            signData.title = curData.matchInfo.title;
            DDZUIMgr.Instance.OpenWindow<FansMatchSign>(null, signData);
        }

        public void RankBtn()
        {
            FansMatchManager.Instance.SendMsgRank(curData.matchInfo.roomId, curData.matchInfo.anchorId, 1);
        }
        public override void RefreshCellView()
        {
            base.RefreshCellView();
            // Rebinds from the manager's current list instead of a cached copy, so
            // RefreshActiveCellViews in the list window shows the latest data at each visible
            // index.
            SetDate(FansMatchManager.Instance.anchorLsitResult.matchList[dataIndex]);
        }
        #endregion


    }
}
