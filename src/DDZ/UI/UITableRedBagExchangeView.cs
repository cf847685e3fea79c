/*
 * Red-bag exchange window. On enable it refreshes the task area, starts a two-line marquee that
 * announces winners picked at random from ledRandDatas, hides the rank list and logs an analytics
 * event. A repeating EventCenter timer drives the marquee by alternating between the two text
 * lines, and DOTween slides each line across the container; OnDisable removes the timer and kills
 * the tweens. The refresh method and the play and open handlers read the shared info field and
 * return early while it is null. In the lobby, the play and open buttons quick-start the guide
 * room; elsewhere, the open button shows the task description as a tip.
 */
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableRedBagExchangeView : UIAniBaseView
    {
        #region private props
        //玩家排行榜数据（用于走马灯展示前一百名用户）
        private List<RankData> ledRandDatas = new List<RankData>();
        //轮播（一圈）单次完成随机抽取字段的数量
        private int ledRollTimeDouble = 16;
        Button _closeBtn, _detailBtn, _exchangeBtn, _openBtn, _goPlayBtn;

        Text _leftTimeTxt, _userNowChipTxt, _taskTxt, _goPlayTxt;
        GameObject _leftTimeGo;
        /// <summary>
        /// RefreshExchangeRedBagUI, GoPlayBtnClickFunc and OnOpenBtnClickFunc return early while
        /// this is null.
        /// </summary>
        GetNewbiePhoneBillInfoVo info;
        #endregion
        #region 排行榜
        Text rankContent1;  //自行排行轮播字段1
        Text rankContent2;  //自行排行轮播字段2
        RectTransform ledRankShow;//走马灯排行榜容器
        Vector3 startPos;   //走马灯初始位置
        Button rankListShowBtn;   //排行轮播榜打开按钮
        Button rankListCloseBtn;   //排行轮播榜关闭按钮
        UINewbieRankDataView rankDatas; //排行榜item

        #endregion

        public override void initView()
        {
            base.initView();
            _closeBtn = transform.Find("ContentRoot/RedBagBg/closeBtn").GetComponent<Button>();

            _detailBtn = transform.Find("ContentRoot/RedBagBg/titleCom/exchange/detailBtn").GetComponent<Button>();

            _exchangeBtn = transform.Find("ContentRoot/RedBagBg/titleCom/exchange/exchangeBtn").GetComponent<Button>();

            _openBtn = transform.Find("ContentRoot/RedBagBg/openBtn").GetComponent<Button>();

            _goPlayBtn = transform.Find("ContentRoot/RedBagBg/goPlayBtn").GetComponent<Button>();

            _goPlayTxt = _goPlayBtn.transform.Find("Text").GetComponent<Text>();

            _leftTimeTxt = transform.Find("ContentRoot/RedBagBg/titleCom/lastTime/lastTimeTxt").GetComponent<Text>();

            _userNowChipTxt = transform.Find("ContentRoot/RedBagBg/titleCom/exchange/chipTxt").GetComponent<Text>();

            _taskTxt = transform.Find("ContentRoot/RedBagBg/taskTxt").GetComponent<Text>();
            _leftTimeGo = transform.Find("ContentRoot/RedBagBg/titleCom/lastTime").gameObject;

            GameCommon.RegisterButtonClickEvent(_closeBtn, OnCloseBtnClickFunc);
            GameCommon.RegisterButtonClickEvent(_detailBtn, OnDetailBtnClickFunc, true, true);
            GameCommon.RegisterButtonClickEvent(_exchangeBtn, OnExchangeBtnClickFunc, true, true);
            GameCommon.RegisterButtonClickEvent(_openBtn, OnOpenBtnClickFunc, true, true);
            GameCommon.RegisterButtonClickEvent(_goPlayBtn, GoPlayBtnClickFunc, true, true);

            ledRankShow = transform.Find("ContentRoot/RedBagBg/rankLed").GetComponent<RectTransform>();
            rankContent1 = transform.Find("ContentRoot/RedBagBg/rankLed/content1").GetComponent<Text>();
            rankContent2 = transform.Find("ContentRoot/RedBagBg/rankLed/content2").GetComponent<Text>();
            // This position is captured once from rankContent1 and used as the start point for
            // both marquee lines.
            startPos = rankContent1.transform.localPosition;
            // The rank panel is added as a component at runtime; its InitView runs each time the
            // list is opened.
            rankDatas = transform.Find("ContentRoot/RankDatas").gameObject.AddComponent<UINewbieRankDataView>();
            rankListShowBtn = transform.Find("ContentRoot/rankShowBtn").GetComponent<Button>();
            rankListShowBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SwitchRankShowState(true);
            });
            rankListCloseBtn = transform.Find("ContentRoot/rankCloseBtn").GetComponent<Button>();
            rankListCloseBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");

                SwitchRankShowState(false);
            });

        }
        /// <summary>
        /// This runs every frame, so the left-time block stays hidden even if something else
        /// activates it.
        /// </summary>
        private void Update()
        {
            _leftTimeGo.gameObject.SetActive(false);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // The task area is refreshed before the marquee starts. The rank list is forced closed
            // so the window always opens with the show button visible.
            RegisterEvent();
            RefreshExchangeRedBagUI();
            ShowLedRankData();
            //是否显示排行榜
            SwitchRankShowState(false);
            MonoSingleton<GAManager>.Instance.track("OpenRedEnvelopeTaskWindow");
        }
        /// <summary>
        /// 轮播榜打开/关闭
        /// </summary>
        /// <param name="isRankShow"></param>
        private void SwitchRankShowState(bool isRankShow)
        {
            rankDatas.gameObject.SetActive(isRankShow);
            rankListShowBtn.gameObject.SetActive(!isRankShow);
            rankListCloseBtn.gameObject.SetActive(isRankShow);
            if (isRankShow)
            {
                // Opening the list rebuilds the panel through InitView each time, which re-reads
                // the user's rank and reloads the scroller.
                rankDatas.InitView();
            }
        }

        #region 排行榜数据
        /// <summary>
        /// 初始化轮播榜
        /// </summary>
        private void ShowLedRankData()
        {
            int preTextTime = ledRollTimeDouble;
            //第二轮的字段
            LEDSingleRoll(rankContent2);

            // Any earlier timer under this event id is removed first so repeated OnEnable calls
            // don't stack several marquee timers.
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_NEWBIE_PHONE_BILL_INFO_LED_SHOW);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_NEWBIE_PHONE_BILL_INFO_LED_SHOW, delegate ()
            {
                preTextTime--;
                if (preTextTime == ledRollTimeDouble / 2)
                {
                    LEDSingleRoll(rankContent1);
                }
                else if (preTextTime == 0)
                {
                    LEDSingleRoll(rankContent2);
                    preTextTime = ledRollTimeDouble;
                }

            }, 1, -1);
        }
        /// <summary>
        /// 单次随机播放
        /// </summary>
        private void LEDSingleRoll(Text content)
        {
            // When no names are left, the line keeps its old text and does not move.
            if (ledRandDatas.Count == 0)
            {
                return;
            }
            int index = UnityEngine.Random.Range(0, ledRandDatas.Count - 1);
            content.text = string.Format("恭喜玩家<color=#FDEFA2>{0}</color>成功兑换<color=#FDEFA2>100元话费</color>", ledRandDatas[index].name);
            // The chosen entry is removed after it is shown, so each entry is announced at most
            // once.
            ledRandDatas.Remove(ledRandDatas[index]);
            MoveOneText(content.transform);
        }

        /// <summary>
        /// 播放字幕
        /// </summary>
        /// <param name="content"></param>
        private void MoveOneText(Transform content)
        {
            content.transform.localPosition = startPos;
            // The travel distance is the container width plus the text width plus 10. For example,
            // a 600-wide container and 350-wide text give 960, so the text slides from startPos.x
            // to startPos.x - 960 over 10 seconds at a constant speed.
            int ledSenceWidth = Mathf.CeilToInt(ledRankShow.sizeDelta.x);
            int tileWidth = Mathf.CeilToInt(content.GetComponent<Text>().preferredWidth);
            //打开自动换行后使用官方接口获取的文本长度不够，因此手动增加一定量的宽度，偏移隐藏右侧block容器
            int labelWidth = ledSenceWidth + tileWidth + 10;
            // Killing any tween on this transform first stops a slide that is still running from
            // fighting the new one.
            content.DOKill();
            content.localPosition = new Vector3(startPos.x, content.localPosition.y, content.localPosition.z);
            content.DOLocalMoveX(startPos.x - labelWidth, 10).SetEase(Ease.Linear);
        }


        #endregion
        /// <summary>
        /// 包赛兑换界面相关ui刷新
        /// </summary>
        private void RefreshExchangeRedBagUI()
        {
            // This text is set before the null check, so the reward text shows even without task
            // data.
            _taskTxt.text = "本次奖励：0.01元-10元";
            if (info == null)
            {
                return;
            }

            // In the lobby, the play button is shown and its label depends on the guide room;
            // elsewhere, only the task text's visibility follows the task state.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
            {
                _goPlayBtn.gameObject.SetActive(true);
                _leftTimeGo.gameObject.SetActive(false);
                int roomId = 0;
                string parentId = "";
                // An empty or null mixId means a plain room looked up by roomId, and the label is
                // set only when RoomMgr knows that room. Otherwise the mixed room is looked up by
                // mixRoomId and mixId, and the label is always set.
                if (info.currentTask.guideRoom.mixId == "" || info.currentTask.guideRoom.mixId == null)
                {
                    if (MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(info.currentTask.guideRoom.roomId) != null)
                    {
                        roomId = info.currentTask.guideRoom.roomId;
                        var roomInfo = MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(roomId);
                        ShowGuideTxt(roomInfo);
                    }
                }
                else
                {
                    roomId = info.currentTask.guideRoom.mixRoomId;
                    parentId = info.currentTask.guideRoom.mixId;
                    var roomInfo = MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(roomId, parentId);
                    ShowGuideTxt(roomInfo);
                }
            }
            else
            {
                _goPlayBtn.gameObject.SetActive(false);
                //只有任务状态，才开启任务描述界面
                switch (info.currentTask.state)
                {
                    case (int)E_TASK_STATE.E_TASK_STATE_INIT:
                        _taskTxt.gameObject.SetActive(true);
                        break;
                    case (int)E_TASK_STATE.E_TASK_STATE_DONE:
                        _taskTxt.gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 或取前往插入引导位字段
        /// </summary>
        /// <param name="roomInfo"></param>
        private void ShowGuideTxt(RoomInfo roomInfo)
        {
            // With no room info, or when the user's chips are below the room's minCoin, the label
            // is the task description with every 'x' removed, so 'win x games' becomes 'win
            // games'. Only with enough chips does the label get the fixed open-now text.
            if (roomInfo == null)
            {
                var arrayStr = info.currentTask.desc.Split('x');
                string txt = "";
                for (int i = 0; i < arrayStr.Length; i++)
                {
                    txt += arrayStr[i];
                }
                _goPlayTxt.text = txt;
                return;
            }
            if (UserData.Instance.chip >= roomInfo.minCoin)
            {
                _goPlayTxt.text = "立即开红包";
            }
            else
            {
                var arrayStr = info.currentTask.desc.Split('x');
                string txt = "";
                for (int i = 0; i < arrayStr.Length; i++)
                {
                    txt += arrayStr[i];
                }
                _goPlayTxt.text = txt;
            }
        }

        #region button事件处理函数
        private void GoPlayBtnClickFunc(Button btn)
        {
            if (info == null)
            {
                return;
            }
            // Outside the lobby this button does nothing; in the lobby it sends the quick-start
            // request and then closes this window.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
            {
                GoPlayQuick();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableRedBagExchangeView>();
            }
        }
        private void GoPlayQuick()
        {

            // This mirrors the branch in RefreshExchangeRedBagUI: a plain room is requested only
            // if RoomMgr knows it, while a mixed room is always requested. The analytics event is
            // tracked either way.
            if (info.currentTask.guideRoom.mixId == "" || info.currentTask.guideRoom.mixId == null)
            {
                if (MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(info.currentTask.guideRoom.roomId) != null)
                {
                    TableMsgSender.Instance.SendMsg_QuickStart(info.currentTask.guideRoom.roomId);
                }
            }
            else
            {
                TableMsgSender.Instance.SendMsg_QuickStart(info.currentTask.guideRoom.mixRoomId, info.currentTask.guideRoom.mixId);
            }
            MonoSingleton<GAManager>.Instance.track("ClickNewbieLobbyGuideTable");
        }

        private void OnOpenBtnClickFunc(Button btn)
        {
            if (info == null)
            {
                return;
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
            {
                GoPlayQuick();
                return;
            }
            // desc must contain at least one 'x', since both branches read the first two pieces;
            // any text after a second 'x' is not shown. While processing, the remaining count
            // replaces the 'x': desc 'Win x more games' with count 10 and progress 3 gives 'Win 7
            // more games'. Before the task starts, the 'x' is simply dropped.
            var arrayStr = info.currentTask.desc.Split('x');

            if (info.isProcessing == (int)E_TASK_CHANGE.E_TASK_CHANGE_NONE)
            {//任务未开始
                GameCommon.ShowTips(arrayStr[0] + arrayStr[1]);
            }
            else
            {
                GameCommon.ShowTips(arrayStr[0] + (info.currentTask.count - info.currentTask.progress) + arrayStr[1]);
            }
        }

        private void OnCloseBtnClickFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableRedBagExchangeView>();
        }

        private void OnDetailBtnClickFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRedBagTaskRuleView>();
        }

        private void OnExchangeBtnClickFunc(Button btn)
        {
            GetNewbiePhoneBillInfoVo now = null;
            if (now == null)
            {
                return;
            }
            // Below the required bill count, only a tip is shown.
            if (now.billCount < now.exchangeFee.count)
            {
                GameCommon.ShowTips("满100元才能兑换哦~");
                return;
            }
        }

        #endregion

        private void RegisterEvent()
        {

        }
        private void UnregisterEvent()
        {
            // This stops the marquee timer that ShowLedRankData registered.
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_NEWBIE_PHONE_BILL_INFO_LED_SHOW);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            rankContent1.transform.DOKill();
            rankContent2.transform.DOKill(); //这个DoKill 防止关闭界面动画未结束
            // Both lines go back to the shared start point so the next enable starts each slide
            // from the beginning.
            rankContent1.transform.localPosition = startPos;
            rankContent2.transform.localPosition = startPos;
            MonoSingleton<GAManager>.Instance.track("CloseRedEnvelopeTaskWindow");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
