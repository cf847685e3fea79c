/*
 * Renders one streamer row on the sniping screen and keeps it current. InitItemInfo stores the
 * AnchorItem and its streamerId, fills the texts and avatar, rebinds the rank and go buttons, and
 * starts a once-a-second coroutine that rewrites the schedule text. While the object is enabled,
 * Refresh listens for the sniping-status event. When the status belongs to this row's streamerId,
 * it recomputes the go buttons, copies the new flags onto the stored item and restarts the
 * coroutine. Refresh relies on streamerId and anchorItem, which only InitItemInfo sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击界面-主播信息
    /// </summary>
    public class SniperAnchorListItem2 : UIAniBaseView
    {
        /// <summary>
        /// 主播排行榜
        /// </summary>
        Button rankBtn;
        /// <summary>
        /// 去找他
        /// </summary>
        Button goBtn;
        /// <summary>
        /// 去找他
        /// </summary>
        Button disGoBtn;
        /// <summary>
        /// 该主播玩家昵称
        /// </summary>
        Text userName;
        /// <summary>
        /// 本周为你赔的筹码
        /// </summary>
        Text lostCoin;
        /// <summary>
        /// 是否在线
        /// </summary>
        GameObject isOnline;
        /// <summary>
        /// 不在线
        /// </summary>
        GameObject offOnline;
        /// <summary>
        /// 可出现房间
        /// </summary>
        Text appeared;
        /// <summary>
        /// 主播头像
        /// </summary>
        Transform userIcon;
        /// <summary>
        /// 买入范围
        /// </summary>
        Text coinLimit;
        /// <summary>
        /// 时间范围
        /// </summary>
        Text time;
        /// <summary>
        /// Handle of the running countdown, kept so each restart can stop the previous loop and
        /// only one loop writes the time text.
        /// </summary>
        Coroutine timeCountDownC = null;
        /// <summary>
        /// Copied from the item in InitItemInfo; Refresh ignores status events whose streamerId
        /// differs from it.
        /// </summary>
        int streamerId;
        /// <summary>
        /// Last item passed to InitItemInfo; Refresh writes status flags onto it.
        /// </summary>
        AnchorItem anchorItem;

        private void Awake()
        {
            // Children are found by path, so these paths must match the prefab's hierarchy.
            rankBtn = UITools.GetChild("rankBtn", transform).GetComponent<Button>();
            goBtn = UITools.GetChild("btn_go", transform).GetComponent<Button>();
            disGoBtn = UITools.GetChild("disBtn_go", transform).GetComponent<Button>();
            userIcon = UITools.GetChild("userIcon", transform);
            // Stays hidden until InitItemInfo has assigned an avatar URL, which then shows it
            // again.
            userIcon.gameObject.SetActive(false);
            userName = UITools.GetChild("layout/anchorName", transform).GetComponent<Text>();
            lostCoin = UITools.GetChild("lostCoin", transform).GetComponent<Text>();
            isOnline = UITools.GetChild("layout/isOnline", transform).gameObject;
            offOnline = UITools.GetChild("layout/offOnline", transform).gameObject;
            appeared = UITools.GetChild("appeared", transform).GetComponent<Text>();
            coinLimit = UITools.GetChild("coinLimit", transform).GetComponent<Text>();
            time = UITools.GetChild("time", transform).GetComponent<Text>();
        }

        /// <summary>
        /// Registering in OnEnable and unregistering in OnDisable keeps Refresh subscribed only
        /// while the row is active, with one Unregister for every Register.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
        }

        /// <summary>
        /// 刷新UserPower信息的按钮
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventCenterEnum.NettyEventSnipingStatus, Refresh);
        }

        /// <summary>
        /// 反注册事件
        /// </summary>
        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventCenterEnum.NettyEventSnipingStatus, Refresh);
        }

        /// <summary>
        /// Handler for sniping-status pushes: it reads the single status record held by
        /// SniperAnchorMgr and acts only when that record's streamerId is this row's.
        /// </summary>
        public void Refresh()
        {
            var snipingFlag = Singleton<SniperAnchorMgr>.Instance.sniperStatusData.snipingFlag;
            var isOnline1 = Singleton<SniperAnchorMgr>.Instance.sniperStatusData.isOnline;
            var isInPeriod = Singleton<SniperAnchorMgr>.Instance.sniperStatusData.isInPeriod;
            if (Singleton<SniperAnchorMgr>.Instance.sniperStatusData.streamerId == streamerId)
            {
                //是否在线
                isOnline.SetActive(isInPeriod && isOnline1);
                if (isInPeriod && isOnline1)
                {
                    //开启游戏
                    goBtn.gameObject.SetActive(true);
                    disGoBtn.gameObject.SetActive(false);
                }
                else
                {
                    goBtn.gameObject.SetActive(false);
                    disGoBtn.gameObject.SetActive(true);
                }

                // This check comes after the online branch on purpose: when the viewer is a
                // streamer, the go button is always disabled, overriding the result above.
                if (Singleton<SniperAnchorMgr>.Instance.anchorListData.isStreamer)
                {
                    goBtn.gameObject.SetActive(false);
                    disGoBtn.gameObject.SetActive(true);
                }

                // The countdown coroutine reads this same item, so writing the status fields here before
                // restarting it makes the new loop see the updated status.
                anchorItem.snipingFlag = snipingFlag;
                anchorItem.isOnline = isOnline1;
                //倒计时
                if (timeCountDownC != null)
                {
                    this.StopCoroutine(timeCountDownC);
                }
                timeCountDownC = StartCoroutine(StartTimeCountDown(anchorItem));
            }
        }

        /// <summary>
        /// 更新列表显示
        /// </summary>
        public void InitItemInfo(AnchorItem item)
        {
            anchorItem = item;
            streamerId = item.streamerId;
            //该主播玩家昵称
            userName.text = item.name;
            //本周为你赔的筹码
            lostCoin.text = GameCommon.ConvertLongNum2DisplayStr(item.lostChip);
            //是否在线
            isOnline.SetActive(item.isInPeriod && item.isOnline);
            // The offline marker starts hidden; only the countdown loop turns it on, during the
            // play window and when isOnline is false.
            offOnline.SetActive(false);

            //可出现房间
            var coinRange = "";
            if (item.minCoin > 0 && item.maxCoin > 0)
            {
                coinRange = $"（{GameCommon.ConvertLongNum2DisplayStr(item.minCoin)}~{GameCommon.ConvertLongNum2DisplayStr(item.maxCoin)}）";
            }
            if (item.minCoin > 0 && item.maxCoin == -1)
            {
                coinRange = $"（{GameCommon.ConvertLongNum2DisplayStr(item.minCoin)}以上）";
            }
            if (item.minCoin == -1 && item.maxCoin == -1)
            {
                coinRange = "";
            }
            // The room name is followed by the range in an orange, size-18 rich-text span; an
            // empty range leaves an empty span.
            appeared.text = $"{item.lastRoom}" + $"<color=#FFBB38><size=18>{coinRange}</size></color>";
            //头像
            userIcon.GetComponent<URLRawImage>().ImgUrl = item.avatar;
            userIcon.gameObject.SetActive(true);
            //倒计时
            if (timeCountDownC != null)
            {
                this.StopCoroutine(timeCountDownC);
            }
            timeCountDownC = StartCoroutine(StartTimeCountDown(item));
            // Clearing first matters when the row is re-initialised: without it each call would
            // stack another listener, and one click would send the three requests several times.
            rankBtn.onClick.RemoveAllListeners();
            // The lambda captures this call's item, so it asks for the daily list, the weekly
            // ranking and the records of the streamer shown at bind time.
            rankBtn.onClick.AddListener(() =>
            {
                //点击音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                //主播日榜
                Singleton<SniperAnchorMgr>.Instance.SendReqDailyList(item.streamerId);
                //主播周榜
                Singleton<SniperAnchorMgr>.Instance.SendReqWeekRankList(item.streamerId);
                //记录表
                Singleton<SniperAnchorMgr>.Instance.SendReqRecordList(item.streamerId);
            });


            // Go is usable only when the streamer is in the period and online; otherwise the
            // disabled twin is shown in its place.
            if (item.isInPeriod && item.isOnline)
            {
                //开启游戏
                goBtn.gameObject.SetActive(true);
                disGoBtn.gameObject.SetActive(false);
            }
            else
            {
                goBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(true);
            }

            // Same streamer override as in Refresh; it must stay after the branch above.
            if (Singleton<SniperAnchorMgr>.Instance.anchorListData.isStreamer)
            {
                goBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(true);
            }

            // Rebound on every call for the same reason as rankBtn.
            goBtn.onClick.RemoveAllListeners();
            goBtn.onClick.AddListener(() =>
            {
                // An analytics event tagged with "card1" and the streamer id is sent before any
                // other work on click.
                var param = new string[] { "card1", item.streamerId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", param);
                //点击音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                //狙击开始请求设置
                if (item.playMode == "xueliubabao_duobao")
                {
                    MonoSingleton<ResourceMgr>.Instance.CheckAndDownloadResByTagFrontWithWindow("DDZThemeXYQXPTag", "资源下载",
                     (tip) =>
                     {
                         //开始游戏
                         if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZUILoadTipsView>())
                         {
                             MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZUILoadTipsView>();
                         }
                         // isQuickStart is raised before the quick-start request on both paths.
                         MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                         Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(item.streamerId, "");
                     });
                }
                else
                {
                    //开始游戏
                    MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                    Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(item.streamerId, "");
                }
            });
        }

        /// <summary>
        /// 设置时间
        /// </summary>
        IEnumerator StartTimeCountDown(AnchorItem item)
        {
            // 用于记录游戏时间的变量
            while (true)
            {
                // Recomputed every tick from the item, so flags written onto it by Refresh are
                // seen here. The duration is matched to a label: 5400 gives 1.5小时, and any
                // unlisted value keeps the 1小时 default.
                long timeNumber = (item.endTime - item.startTime);
                var gameTime = "1小时";
                if (timeNumber == 1800)
                {
                    gameTime = "半小时";
                }
                else if (timeNumber == 3600)
                {
                    gameTime = "1小时";
                }
                else if (timeNumber == 5400)
                {
                    gameTime = "1.5小时";
                }
                else if (timeNumber == 7200)
                {
                    gameTime = "2小时";
                }
                else if (timeNumber == 9000)
                {
                    gameTime = "2.5小时";
                }
                else if (timeNumber == 10800)
                {
                    gameTime = "3小时";
                }
                // Default text is the start time as MM/dd HH:mm plus the duration label; the
                // branches below replace it when the start is near or the session is running.
                string strTime = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm") + "(" + gameTime + ")";

                // A start more than 1800 s away keeps the date form.
                if (item.startTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) > 1800)
                {
                    strTime = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm") + "(" + gameTime + ")";
                }
                else
                {
                    // Within 30 minutes of the start, the remaining time is shown: a start 600 s
                    // away gives GetLastTimeStr(600, true) followed by 后开始. A gap of exactly 0 or
                    // exactly 1800 skips both countdown branches and ends in the date form below.
                    if (item.startTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) > 0 && item.startTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 1800)
                    {
                        strTime = GameUtils.GetLastTimeStr((int)item.startTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()), true) + "后开始";
                    }
                    else if (item.startTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
                    {
                        if (item.endTime > int.Parse(GameUtils.GetUniversalTimeSec().ToString()))
                        {
                            strTime = GameUtils.GetLastTimeStr((int)item.endTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()), true) + "后结束";
                            // Unity null check, so a destroyed marker is skipped rather than
                            // touched.
                            if (offOnline)
                            {
                                offOnline.SetActive(item.isOnline == false);
                            }
                        }
                        else
                        {
                            strTime = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm") + "(" + gameTime + ")";
                        }
                    }
                    else
                    {
                        strTime = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm") + "(" + gameTime + ")";
                    }
                }
                // On the tick where the clock is exactly two seconds past the start, and again two
                // seconds past the end, the streamer's status is requested from SniperAnchorMgr.
                if (item.startTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) == -2)
                {
                    //发送上下播
                    Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(item.streamerId);
                }
                if (item.endTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) == -2)
                {
                    //发送上下播
                    Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(item.streamerId);
                }
                // Same Unity null check for the text before it is written.
                if (time)
                {
                    time.text = strTime;
                }
                // 等待一秒钟
                yield return new WaitForSeconds(1f);
            }
        }

        private void Update()
        {
        }  
    }
}
