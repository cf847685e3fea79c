/*
 * The waiting screen shown after a player signs up for a fans match. InitViewByData stores the
 * room, anchor and match ids, asks FansMatchManager310 for match details and short rules, starts a
 * coroutine that repeats the detail request every 5 seconds, and closes several other windows.
 * Replies arrive through EventCenter: UpdateMatchInfo fills the secret, player count and countdown
 * while the state is 1, and otherwise closes the view. UpdateSimpleRules fills the reward labels
 * and the rule text. OnEnable saves LobbyMgr's allowBackHallMsg and sets it to false, and
 * OnDisable restores it, so the flag stays off while the view is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIFansMatchReadyView310 : UIBaseView
    {
        // - define
        public GameObject objWaitNode;
        public UISoundButton btnClose;
        public Text txtSecret;
        public Text txtDesc;
        public Text txtCount;
        public Text txtTime;
        public UISoundButton btnHelp;
        public UIHyperlinkText txtHelp;

        public GameObject objSucceedNode;
        public Text txtTimeEnd;
        public UISoundButton btnCancel;
        public GameObject objRewards;
        public UISoundButton btnHelpNew;
        public Text txtRules;


        /// <summary>
        /// Ids saved by InitViewByData and reused by every later request, including the periodic
        /// update and the leave and signout buttons.
        /// </summary>
        private int roomId;
        private int anchorId;
        private string matchId;   //比赛ID
        public List<string> rankDatas;
        public List<string> ruleDatas;

        private QUICountdown countdown;
        /// <summary>
        /// Set by UpdateStateFromBackground so that the next SetData restarts the countdown even
        /// while it is still running.
        /// </summary>
        private bool updateFromBackground = false;
        /// <summary>
        /// Value of LobbyMgr.allowBackHallMsg when the view was enabled, written back in OnDisable.
        /// </summary>
        private bool allowBackHallMsg;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // Fields are taken one after another from UIRuntimeComponents after Reset, so this
            // order must match that sequence. With "as", a component of the wrong type becomes
            // null instead of throwing.
            var uiRuntime = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntime.Reset();
            this.objWaitNode = uiRuntime.CurrentObject() as GameObject;
            this.btnClose = uiRuntime.CurrentObject() as UISoundButton;
            this.txtSecret = uiRuntime.CurrentObject() as Text;
            this.txtDesc = uiRuntime.CurrentObject() as Text;
            this.txtCount = uiRuntime.CurrentObject() as Text;
            this.txtTime = uiRuntime.CurrentObject() as Text;
            this.btnHelp = uiRuntime.CurrentObject() as UISoundButton;
            this.txtHelp = uiRuntime.CurrentObject() as UIHyperlinkText;
            this.objSucceedNode = uiRuntime.CurrentObject() as GameObject;
            this.txtTimeEnd = uiRuntime.CurrentObject() as Text;
            this.btnCancel = uiRuntime.CurrentObject() as UISoundButton;
            this.objRewards = uiRuntime.CurrentObject() as GameObject;
            this.btnHelpNew = uiRuntime.CurrentObject() as UISoundButton;
            this.txtRules = uiRuntime.CurrentObject() as Text;
        }

        protected override void Awake()
        {
            base.Awake();
            btnClose.AddListener(OnbtnCloseClicked, true, true);
            btnHelp.AddListener(OnbtnHelpClicked, true, true);
            btnHelpNew.AddListener(OnbtnHelpClicked, true, true);
            btnCancel.AddListener(OnbtnCancelClicked, true, true);

            // The countdown is added at runtime to the GameObject that holds txtTime, so it draws
            // its text there.
            countdown = txtTime.gameObject.AddComponent<QUICountdown>();
            countdown.InitUI("", "", 3);
            countdown.SetLeftAndRightStr("（", "）", "00分00秒");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Clears values left from an earlier match before the first server reply arrives.
            ClearView();
            this.allowBackHallMsg = MonoSingleton<LobbyMgr>.Instance.allowBackHallMsg;
            MonoSingleton<LobbyMgr>.Instance.allowBackHallMsg = false; // 大厅消息推送
        }

        private void Start()
        {
            // Pushes the panel to z = -500 in its parent's space while keeping it centred in x and
            // y.
            this.rectTransform.anchoredPosition3D = new Vector3(0f, 0f, -500);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<LobbyMgr>.Instance.allowBackHallMsg = this.allowBackHallMsg;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            // "as" gives null if the caller passes a different UIBaseViewData type.
            var data = viewData as ViewData;
            this.roomId = data.roomId;
            this.anchorId = data.anchorId;
            this.matchId = data.matchId;
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUpdate(this.roomId, this.anchorId, this.matchId);
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchSimpleRules();
            // The polling coroutine belongs to this MonoBehaviour, so Unity stops it when the
            // view's GameObject is deactivated or destroyed.
            StartCoroutine(IEUpdate());


            // close repetitive views
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChongHuiDianFengView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBFreeTipsView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftBuyTipView>();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGiftRuChangKaZhuanYun>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GameGuideReward>();
        }


        //绑定事件监听
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_UPDATE, UpdateMatchInfo);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_MATCHEND, OnMatchEnd);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_SIMPLERULES, UpdateSimpleRules);
            // Event id 2033 is a raw number and not a UIEventType member. It triggers a forced
            // refresh of the countdown.
            EventCenter.Instance.Register(2033, UpdateStateFromBackground);
        }
        //移除事件监听
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_UPDATE, UpdateMatchInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_MATCHEND, OnMatchEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_SIMPLERULES, UpdateSimpleRules);
            EventCenter.Instance.Unregister(2033, UpdateStateFromBackground);
        }

        private void OnbtnCloseClicked()
        {
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchLeave(roomId, anchorId);
        }

        private void OnbtnHelpClicked()
        {
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchRules(matchId);
        }

        private void OnbtnCancelClicked()
        {
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchSignout(roomId, anchorId);
        }

        private void UpdateMatchInfo(object obj)
        {
            var matchInfo = obj as FansMatchInfo310;
            // Any state other than 1 ends the wait: the match list is requested again and this
            // view closes itself.
            if (matchInfo.state == 1)
            {
                SetData(matchInfo);
            }
            else
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchList();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchReadyView310>();
            }
        }

        private void SetData(FansMatchInfo310 matchInfo)
        {
            txtSecret.text = "报名口令：<color=#FFE952>" + matchInfo.secret + "</color>";
            txtCount.text = matchInfo.playerCount.ToString();
            // Updates come every 5 seconds, so without this check each reply would restart the
            // countdown. It restarts only when no countdown is running or after a background
            // event.
            if (!countdown.isPlaying || this.updateFromBackground)
            {
                this.updateFromBackground = false;
                // 超过1小时显示小时
                if (matchInfo.leftSeconds > 3600)
                {
                    countdown.Play(matchInfo.leftSeconds, CountdownFormat.HHMM, -1, null, null, _ => {
                        if (countdown.GetCurrentNum() <= 3600)  //1小时后的计时结束时判断
                        {
                            countdown.Play(countdown.GetCurrentNum() - 1, CountdownFormat.MMSS, -1, arg =>
                            {
                                txtTimeEnd.gameObject.SetActiveEx(true);
                                txtCount.gameObject.SetActiveEx(false);
                            }, null, null, null, false);
                        }
                    }, null, false);
                }
                else
                {
                    // For 3600 seconds or less, the minute and second format is used at once, and
                    // the same end-of-countdown display change is attached.
                    countdown.Play(matchInfo.leftSeconds, CountdownFormat.MMSS, -1, _ =>
                    {
                        txtTimeEnd.gameObject.SetActiveEx(true);
                        txtCount.gameObject.SetActiveEx(false);
                    }, null, null, null, false);
                }
            }
        }


        private void UpdateSimpleRules(object obj)
        {
            var ruleInfo = obj as FansMatchSimpleRulesResult310;
            // Both lists are kept as fields, and SetRewardData and SetRules read them by index.
            this.rankDatas = ruleInfo.rankDatas;
            this.ruleDatas = ruleInfo.ruleDatas;
            SetRewardData();
            SetRules();
        }

        private void SetRewardData()
        {
            // The number of children under objRewards sets how many entries are read, so rankDatas
            // needs at least that many items. Child i gets rankDatas[i].
            var count = objRewards.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                objRewards.transform.GetChild(i).Find("reward/desc").GetComponent<Text>().text = rankDatas[i];
            }
        }
        private void SetRules()
        {
            // Indexes 0 to 2 of ruleDatas are always read. Indexes 3 and 4 are read only for the
            // BombGoGoGo room type.
            var firstRule = "1.比赛使用“<color=#FFE952>玉币</color>”结算，初始携带<color=#FFE952>" + ruleDatas[0] + "玉币</color>。";
            var secondRule = "2.比赛按玉币数排名，在<color=#FFE952>" + ruleDatas[1] + "分钟</color>内需要尽可能赢更多玉币。";
            var thirdRule = "3.玉币数低于<color=#FFE952>" + ruleDatas[2] + "</color>则淘汰。";
            var fourthRule = "";
            // The room type picks the fourth rule. If it is neither of the two types, fourthRule
            // stays empty, so the text ends with two trailing line breaks.
            if (MonoSingleton<RoomMgr>.Instance.isFansMatch_BombGoGoGoRoom310(roomId))
            {
                fourthRule = "4.若比赛中遭遇主播，则本局倍数<color=#FFE952>x" + ruleDatas[3] + "</color>，封顶倍数<color=#FFE952>x" + ruleDatas[4] + "</color>。";
            }
            else if (MonoSingleton<RoomMgr>.Instance.isDarkCardRoom(roomId))
            {
                fourthRule = "4.若比赛中遭遇主播，则本局输赢<color=#FFE952>无封顶</color>。";
            }
            txtRules.text = firstRule + "\n\n" + secondRule + "\n\n" + thirdRule + "\n\n" + fourthRule;
        }

        /// <summary>
        /// Resets only the texts and txtTimeEnd. The countdown component is not touched here.
        /// </summary>
        private void ClearView()
        {
            txtSecret.text = null;
            txtCount.text = null;
            txtTimeEnd.gameObject.SetActiveEx(false);
            txtRules.text = null;
            var count = objRewards.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                objRewards.transform.GetChild(i).Find("reward/desc").GetComponent<Text>().text = null;
            }
        }

        private void OnMatchEnd()
        {
            // The countdown is stopped before the window closes so that its callbacks do not run
            // afterwards.
            countdown.Stop();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchReadyView310>();
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchList();
        }

        private IEnumerator IEUpdate()
        {
            while (true)
            {
                yield return new WaitForSeconds(5);
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUpdate(this.roomId, this.anchorId, this.matchId);
            }
        }

        /// <summary>
        /// Sets the flag before sending the request, so the reply's leftSeconds replaces the
        /// running countdown.
        /// </summary>
        private void UpdateStateFromBackground()
        {
            this.updateFromBackground = true;
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUpdate(this.roomId, this.anchorId, this.matchId);
        }

        //----------------------------------------------------ViewData Part----------------------------------------------------//
        public class ViewData : UIBaseViewData
        {
            /// <summary>
            /// Filled by whoever opens this view. InitViewByData copies the three values into the
            /// view's own fields.
            /// </summary>
            public int roomId;
            public int anchorId;
            public string matchId;

            public override void ClearData()
            {

            }
        }
    }
}
