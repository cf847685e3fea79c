/*
 * Shows one fan match entry from FansMatchManager310's match list in a scroller cell, picked by
 * the index given to SetData and re-read on every RefreshCellView. SetData fills the labels,
 * SetState writes the status text from anchorInfo.state, and SetPlayerState picks the sign
 * button's label and then starts a chained countdown on a QUICountdown that Awake attaches. The
 * countdown callbacks and the sign-in event handler write leftSeconds and playerState back into
 * anchorInfo. Clicks on the sign button are routed by state and playerState to sign-up, entry or
 * the rank window.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 房间列表
    /// </summary>
    public class FansMatchItem310 : EnhancedScrollerCellView
    {
        /// <summary>
        /// These widget fields are filled by InitUi from UIRuntimeComponents, not from inspector
        /// fields on this class.
        /// </summary>
        private URLRawImage imgAvatar;
        private Text anchorName;
        private Text goldCount;
        private Text playMode;
        private Text txtState;
        private UISoundButton btnSign;
        private UISoundButton btnRank;
        private UISoundButton btnUnSign;
        private RectTransform rectNoMatch;
        private RectTransform rectMatch;
        private Image imgPlayModeBg;
        private Text matchName;
        private GameObject objOnline;
        private GameObject objOffline;
        private GameObject signBg1;
        private GameObject signBg2;
        private Text signTxt1;
        private Text signTxt2;
        private GameObject objSignTime;
        private Text txtSignTime;

        /// <summary>
        /// Maps a playMode key to a sprite name under UI/Atlas/FansMatch310/main; for a mode not
        /// listed here, SetData leaves imgPlayModeBg's sprite unchanged.
        /// </summary>
        private Dictionary<string, string> playModeBg = new Dictionary<string, string>
        {
            { "fans_match_combo_bomb" , "bg_fans_lianzha" } ,       //连炸赛
            { "dark_cards" , "bg_fans_anpai" } ,      //暗牌赛
        };

        /// <summary>
        /// Position in the manager's matchList, kept so RefreshCellView can rebind the same entry.
        /// </summary>
        private int index;
        /// <summary>
        /// Entry bound by SetData; the countdown callbacks and OnSignin write leftSeconds and
        /// playerState into it.
        /// </summary>
        private FansMatchInfo310 anchorInfo;
        private QUICountdown signTimeCountdown;

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset is called before reading so the CurrentObject calls below start from the
            // beginning of the component's sequence.
            runtimeComponents.Reset();

            // Every field is filled by the same CurrentObject call, so the order of these lines
            // decides which object lands in which field; with `as`, a type mismatch leaves the
            // field null instead of throwing.
            this.anchorName = runtimeComponents.CurrentObject() as Text;
            this.goldCount = runtimeComponents.CurrentObject() as Text;
            this.playMode = runtimeComponents.CurrentObject() as Text;
            this.txtState = runtimeComponents.CurrentObject() as Text;
            this.btnSign = runtimeComponents.CurrentObject() as UISoundButton;
            this.btnRank = runtimeComponents.CurrentObject() as UISoundButton;
            this.rectNoMatch = runtimeComponents.CurrentObject() as RectTransform;
            this.rectMatch = runtimeComponents.CurrentObject() as RectTransform;
            this.imgAvatar = runtimeComponents.CurrentObject() as URLRawImage;
            this.btnUnSign = runtimeComponents.CurrentObject() as UISoundButton;
            this.imgPlayModeBg = runtimeComponents.CurrentObject() as Image;
            this.matchName = runtimeComponents.CurrentObject() as Text;
            this.objOnline = runtimeComponents.CurrentObject() as GameObject;
            this.objOffline = runtimeComponents.CurrentObject() as GameObject;
            this.signBg1 = runtimeComponents.CurrentObject() as GameObject;
            this.signBg2 = runtimeComponents.CurrentObject() as GameObject;
            this.signTxt1 = runtimeComponents.CurrentObject() as Text;
            this.signTxt2 = runtimeComponents.CurrentObject() as Text;
            this.objSignTime = runtimeComponents.CurrentObject() as GameObject;
            this.txtSignTime = runtimeComponents.CurrentObject() as Text;

        }

        public void Awake()
        {
            InitUi();

            // The countdown is added at runtime to txtSignTime's object, so Awake must run InitUi
            // first or txtSignTime would be null here.
            this.signTimeCountdown = this.txtSignTime.gameObject.AddComponent<QUICountdown>();
            this.signTimeCountdown.InitUI(string.Empty, string.Empty, 3);

            // Only btnSign gets a click handler here; OnbtnSignClicked does the sign-up, entry and
            // rank routing.
            btnSign.AddListener(OnbtnSignClicked, true, true);

        }

        public void OnDestroy()
        {
        }

        #region enable/disable

        private void OnEnable()
        {
            // Registered on enable and removed on disable, so only active cells react to sign-in
            // results.
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_SIGNIN, OnSignin);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_SIGNIN, OnSignin);
        }

        #endregion

        public void SetData(int index)
        {
            this.index = index;
            // index must be inside matchList, otherwise the indexer throws before any widget
            // changes.
            FansMatchInfo310 info = MonoSingleton<FansMatchManager310>.Instance.anchorLsitResult.matchList[index];
            anchorInfo = info;
            anchorName.text = info.name;
            imgAvatar.ImgUrl = info.avatar;
            objOnline.SetActiveEx(info.isOnline);
            objOffline.SetActiveEx(!info.isOnline);

            // For an unknown playMode, playMode.text keeps whatever it held before.
            if (MonoSingleton<FansMatchManager310>.Instance.playModeDic.ContainsKey(info.playMode))
            {
                playMode.text = MonoSingleton<FansMatchManager310>.Instance.playModeDic[info.playMode];
            }

            if (playModeBg.ContainsKey(info.playMode))
            {
                GameCommon.LoadImage(imgPlayModeBg, "UI/Atlas/FansMatch310/main/" + playModeBg[info.playMode] + ".png");
            }

            matchName.text = info.title;
            goldCount.text = GameCommon.ConvertLongNum2DisplayStr(info.poolChip);
            // SetState sets only the text; SetPlayerState sets the button and ends by starting or
            // hiding the countdown.
            SetState();
            SetPlayerState();
        }

        private void SetState()
        {
            // States: 0 not created, 1 waiting, 2 and 3 in match, 4 settling, anything else ended.
            // For example, state 1 with playerCount 3 and maxSigninCount 10 shows the waiting text
            // followed by "(3/10人)" in yellow.
            if (anchorInfo.state == 0)
            {
                txtState.text = "未创建";
            }
            else if (anchorInfo.state == 1)
            {
                txtState.text = string.Format("等待中<color=#fff963> ({0}/{1}人)</color>", anchorInfo.playerCount, anchorInfo.maxSigninCount);
            }
            else if (anchorInfo.state == 2 || anchorInfo.state == 3)
            {
                txtState.text = string.Format("比赛中<color=#fff963> ({0}/{1}人)</color>", anchorInfo.playerCount, anchorInfo.maxSigninCount);
            }
            else if (anchorInfo.state == 4)
            {
                txtState.text = "比赛结算中";
            }
            else
            {
                txtState.text = "<color=#ffc994>已结束</color>";
            }

        }

        private void SetPlayerState()
        {

            // The button is shown first and each branch hides it or relabels it. In states 1 and
            // 2, a playerState other than 0 or 1 keeps it visible with its previous label.
            btnSign.gameObject.SetActiveEx(true);

            if (anchorInfo.state == 0)
            {
                btnSign.gameObject.SetActiveEx(false);
            }
            else if (anchorInfo.state < 3)
            {
                if (anchorInfo.playerState == 0)
                {
                    // A full match hides the sign-up button, for example 10 of 10 players signed.
                    if (anchorInfo.playerCount < anchorInfo.maxSigninCount)
                    {
                        SetSignBtnState(0, "报 名");
                    }
                    else
                    {
                        btnSign.gameObject.SetActiveEx(false);
                    }
                }
                else if (anchorInfo.playerState == 1)
                {
                    SetSignBtnState(0, "入 场");
                }
            }
            else if (anchorInfo.state < 5)
            {
                btnSign.gameObject.SetActiveEx(false);
            }
            else if (anchorInfo.state == 5)
            {
                SetSignBtnState(0, "排行榜");
            }
            else
            {
                btnSign.gameObject.SetActiveEx(false);
            }

            // Runs on every path, so the countdown is refreshed even when the button is hidden.
            SetSignTimeState();
        }

        private void SetSignTimeState()
        {
            // A countdown runs only for states 1 to 3 with leftSeconds above zero; any other case
            // hides the timer row.
            if (anchorInfo.state == 1 && anchorInfo.leftSeconds > 0)
            {
                objSignTime.SetActiveEx(true);
                CountdownOnState1();
            }
            else if (anchorInfo.state == 2 && anchorInfo.leftSeconds > 0)
            {
                objSignTime.SetActiveEx(true);
                CountdownOnState2(anchorInfo.leftSeconds);
            }
            else if (anchorInfo.state == 3 && anchorInfo.leftSeconds > 0)
            {
                objSignTime.SetActiveEx(true);
                CountdownOnState3(anchorInfo.leftSeconds);
            }
            else
            {
                objSignTime.SetActiveEx(false);
            }
        }

        /// <summary>
        /// First phase, counting to the start. At zero it hands off to phase two with
        /// signinDeadlineSeconds, and phase two hands off to phase three with matchSeconds minus
        /// signinDeadlineSeconds. For example, 300 and 1800 give a 1500 second third phase.
        /// </summary>
        private void CountdownOnState1()
        {
            signTimeCountdown.SetLeftAndRightStr("<color=#fff963>", "</color>后开赛");
            signTimeCountdown.Play(anchorInfo.leftSeconds, CountdownFormat.MMSS, -1, null, null, (obj) =>
            {
                // Each callback takes one from leftSeconds, so the record follows the time the
                // widget shows for the current phase.
                anchorInfo.leftSeconds -= 1;
                if (signTimeCountdown.GetCurrentNum() == 0)
                {
                    signTimeCountdown.Stop();
                    CountdownOnState2(anchorInfo.signinDeadlineSeconds);
                }
            }, null);
        }

        private void CountdownOnState2(int leftTime)
        {
            signTimeCountdown.SetLeftAndRightStr("<color=#fff963>", "</color>截止报名");
            // Resets leftSeconds to this phase's length before the callbacks start decrementing
            // it.
            anchorInfo.leftSeconds = leftTime;
            signTimeCountdown.Play(leftTime, CountdownFormat.MMSS, -1, null, null, (obj) =>
            {
                anchorInfo.leftSeconds -= 1;
                if (signTimeCountdown.GetCurrentNum() == 0)
                {
                    signTimeCountdown.Stop();
                    // When the sign-up window closes, the button is hidden even though
                    // anchorInfo.state is not changed.
                    btnSign.gameObject.SetActiveEx(false);
                    CountdownOnState3(anchorInfo.matchSeconds - anchorInfo.signinDeadlineSeconds);
                }
            }, null);
        }

        private void CountdownOnState3(int leftTime)
        {
            signTimeCountdown.SetLeftAndRightStr("<color=#fff963>", "</color>比赛结束");
            // Same reset as in phase two, so leftSeconds holds the match time that remains.
            anchorInfo.leftSeconds = leftTime;
            signTimeCountdown.Play(leftTime, CountdownFormat.MMSS, -1, null, null, (obj) =>
            {
                anchorInfo.leftSeconds -= 1;
                if (signTimeCountdown.GetCurrentNum() == 0)
                {
                    signTimeCountdown.Stop();
                    objSignTime.SetActiveEx(false);
                    // Shows the settling text locally; anchorInfo.state stays as it was until the
                    // next data bind.
                    txtState.text = "比赛结算中";
                }
            }, null);
        }

        private void SetSignBtnState(int state, string content)
        {
            // A state above zero selects the second background and text; every call in this class
            // passes 0, so the first pair is the one shown.
            bool state2 = state > 0 ? true : false;
            signBg1.SetActiveEx(!state2);
            signBg2.SetActiveEx(state2);

            signTxt1.SetActiveEx(!state2);
            signTxt2.SetActiveEx(state2);

            if (state2)
            {
                signTxt2.text = content;
            }
            else
            {
                signTxt1.text = content;
            }
        }

        #region 按钮响应

        private void OnbtnSignClicked()
        {
            // Mirrors SetPlayerState: below state 3, playerState 0 signs up, 1 enters and any
            // other value shows a tip that the user has left the match. State 5 opens the rank
            // window, and any other state does nothing.
            if (anchorInfo.state < 3)
            {
                if (anchorInfo.playerState == 0)
                {
                    MatchSign();
                }
                else if (anchorInfo.playerState == 1)
                {
                    MatchEnter();
                }
                else
                {
                    GameCommon.ShowTips("您已退出该比赛，无法再次参加");
                }
            }
            else if (anchorInfo.state == 5)
            {
                MatchRank();
            }
      
           
        }

        // 报名（自己主播）
        private void MatchSign()
        {
            // When the current user is this match's anchor, the sign-in message is sent straight
            // away; anyone else gets the sign-up window with this entry.
            if (anchorInfo.anchorId == UserData.Instance.userId)
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchSignin(anchorInfo.secret, anchorInfo.roomId, anchorInfo.anchorId,anchorInfo.playMode);
            }
            else
            {
                UIFansMatchSignView310.ViewData viewData = new UIFansMatchSignView310.ViewData();
                viewData.anchorInfo = anchorInfo;
                DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIFansMatchSignView310>(null,viewData);
            }

        }

        // 进场
        private void MatchEnter()
        {
            // States 1 and 2 send the same enter message; other states send nothing.
            if (anchorInfo.state == 1)
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchEnter(anchorInfo.roomId, anchorInfo.anchorId);
            }
            else if (anchorInfo.state == 2)
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchEnter(anchorInfo.roomId, anchorInfo.anchorId);
            }
        }

        // 排行榜
        private void MatchRank()
        {
            UIFansMatchRankView310.ViewData viewData = new UIFansMatchRankView310.ViewData();
            viewData.anchorInfo = anchorInfo;
            DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIFansMatchRankView310>(null,viewData);
        }

        #endregion

        public override void RefreshCellView()
        {
            // Rebinds from the stored index, so the cell shows the manager's current data for that
            // position.
            base.RefreshCellView();
            SetData(index);
        }

        void OnSignin(object obj)
        {
            FansMatchSignin310 data = obj as FansMatchSignin310;

            // 自己
            if (data.anchorId == UserData.Instance.userId && data.anchorId == anchorInfo.anchorId)
            {
                // This runs only when the event is for the current user's own match. On success
                // the client enters at once; on failure it shows the server's errMsg.
                if (data.errCode == 0)
                {
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchEnter(anchorInfo.roomId, anchorInfo.anchorId);
                }
                else
                {
                    GameCommon.ShowTips(data.errMsg);
                }
            }

            // 主播
            if (data.anchorId == anchorInfo.anchorId && data.errCode == 0)
            {
                // Runs for any successful sign-in whose anchorId matches this cell, including
                // right after the branch above, so the button changes to enter without a rebind.
                anchorInfo.playerState = 1;
                SetSignBtnState(0, "入 场");
            }

        }

    }
}
