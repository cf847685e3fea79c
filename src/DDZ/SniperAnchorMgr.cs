/*
 * Keeps the client-side state for the streamer-sniping feature and passes it between the server
 * and the UI. Init creates the collections and registers RecvMsg_DiZhu_Handler on the "dizhu"
 * message channel. The SendReq methods build request packages keyed by an action name, and the
 * server's reply with the same action name arrives in the handler's switch. Most handler cases
 * store the package's result in a public field and raise a UIEventType event so views can pick up
 * the new value. Barrage replies are copied into two queues instead of raising an event, and the
 * two state checks read the stored table, match and identity results.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    public class SniperAnchorMgr : Singleton<SniperAnchorMgr>
    {
        public EntranceInfo entranceInfo;//狙雷狮入口数据
        public AnchorListData anchorListData;//猎人榜数据
        /// <summary>
        /// Replaced by the streamerList of each sniping_info reply; it starts as an empty list from
        /// Init.
        /// </summary>
        public List<AnchorItem> anchorList;//猎人榜主播列表
        public DailyListData dailyInfo;//猎人榜日排行数据
        public List<DailyItem> dailyList;//猎人榜日排行列表
        public PlayerData myDailyData;//猎人榜日排行玩家自己的数据
        public DailyListData weekRankInfo;//猎人榜周排行数据
        /// <summary>
        /// Not created in Init, so this stays null until the first sniping_weekly_rank reply
        /// arrives; hotList behaves the same way with sniping_heat_rank.
        /// </summary>
        public List<DailyItem> weekRankList;//猎人榜周排行列表
        public PlayerData myWeekRankData;//猎人榜周排行玩家自己的数据
        public HotListData hotListInfo;//猎人榜热度数据
        public List<HotItem> hotList;//猎人榜热度列表
        public PlayerData myHotData;//猎人榜热度自己的数据
        public HotInfo hotInfo;//狙雷狮热度展示数据
        public SetTimeResult setTimeResult;//狙雷狮热度倒计时结果
        public LuckDrawInfo luckDrawInfo;//狙雷狮抽奖数据
        public LuckDrawResult luckDrawResult;//狙雷狮抽奖结果
        public List<RecordItem> recordList;//猎人榜战绩列表
        public SniperStatusData sniperStatusData;//狙雷狮状态信息（如暂离、休息、离线等）
        public MatchResult matchResult;//匹配结果（几局几胜）
        public SniperResult sniperResult;//枪王狙击结果（是否被狙击）
        public SniperTableResult sniperTableResult;//狙雷狮牌桌状态（是否在对局中）
        public BarrageListData barrageListData;//弹幕数据
        public List<BarrageItem> barrageList;//弹幕列表
        /// <summary>
        /// Filled by led_v2_list replies with each barrage that carries clientParams whose action
        /// is not snipingQuickStart; nothing in this class dequeues it.
        /// </summary>
        public Queue<BarrageItem> barrageQueue;//主播弹幕队列（捞分）
        /// <summary>
        /// Receives snipingQuickStart barrages, except those whose streamerId is the current user's
        /// own id.
        /// </summary>
        public Queue<BarrageItem> popQueue;//狙击弹幕队列（狙击提示）
        public ZhuBoBiSai curType = ZhuBoBiSai.JuJi;//主播赛类型

        public bool isTableToTable;//是否转场中（狙击战绩转场中）
        public int tabIndex;//主播排行榜Tab索引（日排行、周排行、热度）
        public RoomCmdResult supeiResult;//狙击身份结果（是否是狙击身份）
        public MatchingRadarItems matchingRadarItems;//雷达匹配数
        public Dictionary<int, MatchingRadarVo> matchUserList;// 狙击榜匹配列表
        public Queue<MatchingRadarVo> matchingRadarQueue;//匹配雷达队列
        public MatchRadarMissInfo matchRadarMissInfo;//狙击提示Miss到提示信息(匹配结束)
        /// <summary>
        /// Set by SendReqQuickStart to the streamer that the latest quick-start request targeted.
        /// </summary>
        public int curStreamerId;//当前主播id

        /// <summary>
        /// The queues must exist before the handler is registered, because the led_v2_list case
        /// enqueues into them instead of replacing them.
        /// </summary>
        protected override void Init()
        {
            anchorList = new List<AnchorItem>();
            dailyList = new List<DailyItem>();
            recordList = new List<RecordItem>();
            barrageList = new List<BarrageItem>();
            barrageQueue = new Queue<BarrageItem>();
            popQueue = new Queue<BarrageItem>();
            matchingRadarQueue = new Queue<MatchingRadarVo>();
            matchUserList = new Dictionary<int, MatchingRadarVo>();
            RegisterMsg();
        }

        /// <summary>
        /// Detaches the same handler delegate that Init registered, so later dizhu replies no
        /// longer update this instance.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
        }

        //添加监听
        public void RegisterMsg()
        {
            // Registers under the "dizhu" service name, which the SendReq methods also pass as
            // their first argument; SendMatchingRadar and the quick-start request use other names.
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        //取消监听
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        //消息处理
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            // Dispatches on the action name, which matches the second argument the SendReq methods
            // pass to GetBaseSendPackage; an action name with no case here is ignored.
            switch (netpackage.ActionName)
            {
                case "sniping_icon":
                    entranceInfo = (netpackage.registerObj as SniperAnchorEntranceInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_ENTRANCE_UPDATE);
                    break;
                case "sniping_info":
                    anchorListData = (netpackage.registerObj as SniperAnchorListInfoPackage).result;
                    // Unlike the other list replies, this case raises no event; it opens
                    // UISniperAnchorListView through DDZUIMgr after storing the list.
                    anchorList = (netpackage.registerObj as SniperAnchorListInfoPackage).result.streamerList;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorListView>();
                    break;
                case "sniping_rank":
                    dailyInfo = (netpackage.registerObj as SniperAnchorDailyListPackage).result;
                    dailyList = (netpackage.registerObj as SniperAnchorDailyListPackage).result.rankList;
                    myDailyData = (netpackage.registerObj as SniperAnchorDailyListPackage).result.playerData;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_DAILYLIST_UPDATE);
                    break;
                case "sniping_weekly_rank":
                    weekRankInfo = (netpackage.registerObj as SniperAnchorWeekRankListPackage).result;
                    weekRankList = (netpackage.registerObj as SniperAnchorWeekRankListPackage).result.rankList;
                    myWeekRankData = (netpackage.registerObj as SniperAnchorWeekRankListPackage).result.playerData;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_WEEKRANKLIST_UPDATE);
                    break;
                case "sniping_record":
                    // Copies the server's record list in reverse order into a fresh recordList and
                    // discards the previous records; for example, a reply of [A, B, C] leaves [C,
                    // B, A].
                    List<RecordItem> tempList = new List<RecordItem>();
                    recordList = new List<RecordItem>();
                    tempList = (netpackage.registerObj as SniperAnchorRecordListPackage).result.record;
                    for (int i = tempList.Count - 1; i >= 0; i--)
                    {
                        this.recordList.Add(tempList[i]);
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_RECORDLIST_UPDATE);
                    break;
                case "sniping_queue_result"://匹配结果
                    matchResult = (netpackage.registerObj as SniperAnchorMatchResultPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE);
                    // The analytics event is sent after the UI event, with card1 set to the match
                    // result and card2 to the streamer id; for result 2 and streamer 15 the
                    // parameters read card1, 2, card2, 15.
                    string[] parameters = { "card1", matchResult.result.ToString(), "card2", matchResult.streamerId.ToString() };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "MatchingZhubo", parameters);
                    break;
                case "sniping_game_result"://枪王狙击结果
                    sniperResult = (netpackage.registerObj as SniperAnchorSniperResultPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE);
                    break;
                case "sniping_table"://狙雷狮牌桌状态
                    // Only stored, with no event raised; IsSnipingTable and isSnipingState read it
                    // later.
                    sniperTableResult = (netpackage.registerObj as SniperAnchorSniperTableResultPackage).result;
                    break;
                case "led_v2_list":
                    // A stored switch value of 1 drops the whole reply, so no field is updated and
                    // nothing is queued. PlayerPrefs.GetInt returns 0 when the key is absent, so
                    // barrages are processed by default.
                    if (PlayerPrefs.GetInt("sniperAnchorBarrageSwitch") == 1)
                        return;
                    barrageListData = (netpackage.registerObj as SniperAnchorBarrageListPackage).result;
                    barrageList = (netpackage.registerObj as SniperAnchorBarrageListPackage).result.ledList;
                    foreach (var item in barrageList)
                    {
                        // Writes the reply-wide timestamp onto the received item itself, so the
                        // entries in barrageList carry it as well.
                        item.timestamp = barrageListData.timestamp;
                        // Each queued entry is a new BarrageItem that copies the text, timestamp
                        // and clientParams plus the reply-wide expireTime, rather than being the
                        // received object.
                        BarrageItem bitem = new BarrageItem();
                        bitem.text = item.text;
                        bitem.timestamp = item.timestamp;
                        bitem.expireTime = barrageListData.expireTime;
                        bitem.clientParams = item.clientParams;
                        // Items without clientParams stay in barrageList but go into neither
                        // queue.
                        if (bitem.clientParams != null)
                        {
                            if (bitem.clientParams.action == "snipingQuickStart")
                            {
                                // A quick-start prompt that names the current user as its streamer
                                // is skipped, so users never see that prompt for their own
                                // streamerId.
                                if (UserData.Instance.userId != bitem.clientParams.streamerId)
                                    popQueue.Enqueue(bitem);
                            }
                            else
                            {
                                barrageQueue.Enqueue(bitem);
                            }
                        }
                    }
                    break;
                case "sniping_heat_ui":
                    hotInfo = (netpackage.registerObj as SniperAnchorHotInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_HOTINFO_UPDATE);
                    break;
                case "sniping_heat_rank":
                    hotListInfo = (netpackage.registerObj as SniperAnchorHotListPackage).result;
                    hotList = (netpackage.registerObj as SniperAnchorHotListPackage).result.rankList;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_HOTLIST_UPDATE);
                    break;
                case "sniping_lottery_info":
                    luckDrawInfo = (netpackage.registerObj as SniperAnchorLuckDrawInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_LUCKDRAWINFO_UPDATE);
                    break;
                case "sniping_lottery_result":
                    luckDrawResult = (netpackage.registerObj as SniperAnchorLuckDrawResultPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_LUCKDRAWRESULT_UPDATE);
                    break;
                case "sniping_time_set":
                    setTimeResult = (netpackage.registerObj as SniperAnchorSetTimeResultPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_SETTIMERESULT_UPDATE);
                    break;
                case "sniping_streamer_status":
                    sniperStatusData = (netpackage.registerObj as SniperAnchorSniperStatusPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_SNIPERSTATUS_UPDATE);
                    break;
                case "sniping_get_sniper":
                    matchingRadarItems = (netpackage.registerObj as SniperAnchorMatchingRadarItemsPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADARUPDATE);
                    break;
                case "sniping_miss":
                    matchRadarMissInfo = (netpackage.registerObj as SniperAnchorMatchingRadarMissInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE);
                    break;
            }
        }

        //判断是否处于狙击状态
        public bool IsSnipingTable()
        {
            // Returns true when the last table reply reports sniping, or when the last match
            // result is nonzero. For example, a null sniperTableResult together with
            // matchResult.result 0 gives false. Both fields keep their last value until a new
            // reply replaces them.
            if (sniperTableResult != null && sniperTableResult.isSniping)
            {
                return true;
            }

            if (matchResult != null && matchResult.result != 0)
            {
                return true;
            }

            return false;
        }

        //请求入口信息
        public void SendReqEntranceInfo()
        {
            // Requests without parameters send a bare package, and the reply arrives
            // asynchronously in RecvMsg_DiZhu_Handler under the same action name.
            var package = QMessageTools.GetBaseSendPackage("dizhu", "sniping_icon");
            QMsgService.Instance.SendMsg(package);
        }

        //请求猎人榜列表
        public void SendReqAnchorList()
        {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "sniping_info");
            QMsgService.Instance.SendMsg(package);
        }

        //请求猎人榜日排行列表
        public void SendReqDailyList(int streamerId)
        {
            // The generic overload creates a typed params object, which is cast back here so the
            // streamer id can be set before sending.
            var package = QMessageTools.GetBaseSendPackage<DailyListRequestVo>("dizhu", "sniping_rank");
            (package.@params as DailyListRequestVo).streamerId = streamerId;
            QMsgService.Instance.SendMsg(package);
        }

        //请求猎人榜周排行列表
        public void SendReqWeekRankList(int streamerId)
        {
            // Weekly ranks reuse DailyListRequestVo; only the action name differs from the daily
            // request.
            var package = QMessageTools.GetBaseSendPackage<DailyListRequestVo>("dizhu", "sniping_weekly_rank");
            (package.@params as DailyListRequestVo).streamerId = streamerId;
            QMsgService.Instance.SendMsg(package);
        }

        //请求猎人榜战绩记录
        public void SendReqRecordList(int streamerId)
        {
            var package = QMessageTools.GetBaseSendPackage<RecordListRequestVo>("dizhu", "sniping_record");
            (package.@params as RecordListRequestVo).streamerId = streamerId;
            QMsgService.Instance.SendMsg(package);
        }

        //请求匹配狙击弹幕
        public void SendReqBarrageList(int scene)
        {
            // The reply to this request goes through the barrage switch check in the handler
            // before anything is stored.
            var package = QMessageTools.GetBaseSendPackage<BarrageListRequestVo>("dizhu", "led_v2_list");
            (package.@params as BarrageListRequestVo).scene = scene;
            QMsgService.Instance.SendMsg(package);
        }

        //请求快速匹配
        public void SendReqQuickStart(int streamerId, string ticketId = "")
        {
            // Marks the match manager as sniping before the request goes out.
            Singleton<UIMatchMgr>.Instance.isSnipe = true;
            // Only the params object of the built package is used, and RoomMgr.SendReqCheckPOSAni
            // receives it with the "sniping" tag instead of the package going through QMsgService.
            QuickStartVo quickstartvo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            quickstartvo.mixId = "";
            // The room id comes from QuickStartLogicCtrl rather than from a parameter.
            quickstartvo.roomId = QuickStartLogicCtrl.Instance.quickStartRoomId;
            quickstartvo.mingpaistart = false;
            quickstartvo.innerTable = 0;
            quickstartvo.innerTable = 0;
            quickstartvo.streamerId = streamerId;
            quickstartvo.enterRoomTicket = ticketId;
            // Stored before the send, so curStreamerId already names the target when the reply
            // arrives.
            curStreamerId = streamerId;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(quickstartvo, "sniping");
        }

        //请求热度信息
        public void SendReqHotInfo()
        {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "sniping_heat_ui");
            QMsgService.Instance.SendMsg(package);
        }

        //请求热度榜列表
        public void SendReqHotList(int period)
        {
            // The period is passed through unchanged; the reply fills hotListInfo and hotList.
            var package = QMessageTools.GetBaseSendPackage<HotListRequestVo>("dizhu", "sniping_heat_rank");
            (package.@params as HotListRequestVo).period = period;
            QMsgService.Instance.SendMsg(package);
        }

        //请求幸运抽奖开放时间信息
        public void SendReqLuckDrawInfo(int period)
        {
            // The info request and the draw request below both carry the period; their replies
            // fill luckDrawInfo and luckDrawResult respectively.
            var package = QMessageTools.GetBaseSendPackage<LuckDrawInfoRequestVo>("dizhu", "sniping_lottery_info");
            (package.@params as LuckDrawInfoRequestVo).period = period;
            QMsgService.Instance.SendMsg(package);
        }

        //请求幸运抽奖
        public void SendReqLuckDrawAction(int period)
        {
            var package = QMessageTools.GetBaseSendPackage<LuckDrawRequestVo>("dizhu", "sniping_lottery_result");
            (package.@params as LuckDrawRequestVo).period = period;
            QMsgService.Instance.SendMsg(package);
        }

        //请求设置热度时间
        public void SendReqSetTime(long timestamp)
        {
            // The timestamp is sent as given, and the reply is stored in setTimeResult.
            var package = QMessageTools.GetBaseSendPackage<SetTimeRequestVo>("dizhu", "sniping_time_set");
            (package.@params as SetTimeRequestVo).timestamp = timestamp;
            QMsgService.Instance.SendMsg(package);
        }

        //请求主播状态信息（如暂离、休息、离线等）
        public void SendReqAnchorStatus(int streamerId)
        {
            var package = QMessageTools.GetBaseSendPackage<AnchorStatusRequestVo>("dizhu", "sniping_streamer_status");
            (package.@params as AnchorStatusRequestVo).streamerId = streamerId;
            QMsgService.Instance.SendMsg(package);
        }

        //请求枪王狙击结果和牌桌状态
        public void SendReqSniperTableInfo()
        {
            // The sniping_table reply only updates sniperTableResult and raises no event.
            var package = QMessageTools.GetBaseSendPackage("dizhu", "sniping_table");
            QMsgService.Instance.SendMsg(package);
        }

        //请求匹配雷达
        public void SendMatchingRadar(int roomId, int count, int streamerId)
        {
            // Sent on the "room" channel rather than "dizhu", with roomId, count and streamerId
            // copied into the params as given.
            var package = QMessageTools.GetBaseSendPackage<MatchRadarRequestVo>("room", "sniping_get_sniper");
            var data = package.@params as MatchRadarRequestVo;
            data.roomId = roomId;
            data.count = count;
            data.streamerId = streamerId;
            QMsgService.Instance.SendMsg(package);
        }

        //本地模拟数据
        public void BarrageEnQueue()
        {
            // Local mock data that appends 20 generated barrages to both barrageList and
            // barrageQueue without clearing them, so each call adds 20 more. Each text gets six
            // random digits from Random.Range(1, 10), whose upper bound is exclusive, and a
            // 1-based index prefix, so the first item starts with 第1个.
            for (int i = 0; i < 20; i++)
            {
                BarrageItem item = new BarrageItem();
                item.text = string.Format("【{0}{1}{2}】战胜了【{3}{4}{5}】，额外薅走2000万", UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(1, 10));
                item.text = "第" + (i + 1) + "个" + item.text;
                item.timestamp = 1251555;
                barrageList.Add(item);
                barrageQueue.Enqueue(item);
            }
        }

        public void PopEnQueue()
        {
        }

        //判断是否处于狙击状态
        public bool isSnipingState()
        {
            // Unlike IsSnipingTable, this checks supeiResult for a positive streamerId instead of
            // checking the match result; a streamerId of 0 or less counts as not sniping here.
            if (this.supeiResult != null && this.supeiResult.streamerId > 0)
            {
                return true;
            }
            if (this.sniperTableResult != null && this.sniperTableResult.isSniping)
            {
                return true;
            }
            return false;
        }
    }
}
