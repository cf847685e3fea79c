using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;

namespace DDZ.UI
{
    /// <summary>
    /// Table state and card rules shared by the xueliu managers: XLManager for the tables of the
    /// xueliubabao modes and GuideXLManager for their tutorial table.
    /// </summary>
    public abstract class XLTableManager<T> : MonoSingleton<T> where T : XLTableManager<T>
    {
        /// <summary>
        /// Hand slots: the deal flies cardCount-1 cards and keeps the last slot for the drawn one.
        /// </summary>
        public int cardCount = 14;

        /// <summary>
        /// Rank (server number % 13) of the star card 7, which may not be bombed openly.
        /// </summary>
        public const int STAR_CARD_RANK = 6;

        private const string PATH_CARD_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";

        protected bool isregmsg;

        /// <summary>
        /// Table messages are queued in arrival order; the table window runs them one by one.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public TableInfo tableInfo;
        public XLTableState myState;

        public int mySeatId;
        public int rightSeatId;
        public int upSeatId;
        public int leftSeatId;
        public int myTurnSeatID;
        public int currentSeatID;
        public int myGender;
        public int rightGender;
        public int upGender;
        public int leftGender;
        public Dictionary<int, int> seatIdUserIdDict = new Dictionary<int, int>();
        public TableSeat showSeatInfo;

        public bool inGame;
        public bool inTable;
        public bool inQuene;
        public int innerTable = 0;
        public bool isOBTable;
        public DefendingAnchorObStatusInfo obInfo;
        public bool isSwitchTable;
        public bool isTuoGuan;
        public bool canTuoGuan;
        public bool hasWinned;
        public bool canShowJiesuan;
        public bool canShowDesignationAni = true;
        public bool faPaiFinish;
        public bool isMoPai;
        public bool isAutoPass;
        // The lobby's effect switch starts on ("开启").
        public bool isShowBurstEff = true;

        public bool isDuoBaoPlayMode;
        public bool isDuoBaoLingjiPlayMode;
        public List<int> duobaoCards = new List<int>();

        public List<int> MyStartCards;
        public int selectCardNum;
        public Dictionary<string, List<XLHintCardData>> tingInfo;
        public List<XLHintCardData> huInfo;
        public List<ZhaInfo> zhaList = new List<ZhaInfo>();
        public int fromSeatIndex;
        public string heType;
        public int lastGuo;
        public int lastHu;
        public XLBaseActions burstInfo;
        public XLBankruptInfo bankruptInfo;
        public XLPlayOverInfo playOverInfo;
        public VideoRankData videoRankData;

        public XLMirrorTransInfo mirrorInfo;
        public int[][] myMirrorHistory = new int[2][];
        public int[][] rightMirrorHistory = new int[2][];
        public int[][] upMirrorHistory = new int[2][];
        public int[][] leftMirrorHistory = new int[2][];
        // Reconnecting to an open exchange fills in its mirror group and time.
        public XLHundresFlowerInfo hundredFlowerInfo = new XLHundresFlowerInfo();

        public XLLingjiInfo lingjiInfo;
        public bool autoLingjiState;
        public List<int> lingjiWordIdList;
        public List<CardInfoLingJi> lingjiCardInfoList;
        public List<int> lingjiManaList;

        public List<string[]> scoreString = new List<string[]>();
        public string currentCoin = "0";

        public int zhuluMaxFormMulti;
        public int curShowZhenfaSeatId;
        public Dictionary<int, RoundFlowDetail> zhuLuFlowDataDic = new Dictionary<int, RoundFlowDetail>();
        private XLZhuLuFormation[] zhuLuFormations = { new XLZhuLuFormation(), new XLZhuLuFormation(), new XLZhuLuFormation(), new XLZhuLuFormation() };

        public int isNianPai;
        public int isNianpaiMax;
        public int cuopaiSetting;
        public int cuopaiSwitch;
        public NianPaiProductInfoResult nianpaiProductInfo;
        public int cuopaiItemCount;
        public bool cuopaiShareFlag;
        public int cuopaiShareTile;
        public long cuopaiTimestamp;

        public GameObject xlHintCardPrefab;
        public GameObject mirrorTransformEffPrefab;
        public GameObject hundredFlowersCardPrefab;

        /// <summary>
        /// Count of each card number seen on the table (discards, bombs, wins, open hands).
        /// </summary>
        private Dictionary<int, int> cardsInTable = new Dictionary<int, int>();

        /// <summary>
        /// Ranks of the treasure cards of the duobao mode.
        /// </summary>
        public List<int> duobaoCardNums
        {
            get
            {
                List<int> nums = new List<int>();
                if (duobaoCards != null)
                {
                    foreach (int card in duobaoCards)
                    {
                        nums.Add(GetCardRealNum(card));
                    }
                }
                return nums;
            }
        }

        /// <summary>
        /// The card-rubbing feature is on when the server's setting switch is 1.
        /// </summary>
        public bool isOpenCuoPai => cuopaiSetting == 1;

        /// <summary>
        /// Seats count around the table from the local one: 0 self, 1 right, 2 up, 3 left.
        /// </summary>
        public int GetRealSeatId(int seatId)
        {
            return (seatId - mySeatId + 4) % 4;
        }

        /// <summary>
        /// The server seat of a local position, the inverse of GetRealSeatId.
        /// </summary>
        public int GetArraySeatId(int realSeatId)
        {
            return (mySeatId + realSeatId) % 4;
        }

        /// <summary>
        /// The rank of a server card number (suit = n / 13, rank = n % 13); the jokers 52 and 53
        /// keep their number.
        /// </summary>
        public int GetCardRealNum(int serverNum)
        {
            return GameCommon.IsJoker(serverNum) ? serverNum : serverNum % 13;
        }

        public string GetCardShowNum(int serverNum)
        {
            return HumanReadableCardHelper.readableOne(serverNum);
        }

        /// <summary>
        /// A treasure card is the star card 7, or in the duobao mode one of the duobao ranks.
        /// Takes a server number or a rank.
        /// </summary>
        public bool isBaoCard(int num)
        {
            if (GameCommon.IsJoker(num))
            {
                return false;
            }
            int rank = num % 13;
            return rank == STAR_CARD_RANK || (isDuoBaoPlayMode && duobaoCardNums.Contains(rank));
        }

        /// <summary>
        /// The hundred-flowers limit-break multiple doubles with each burst card.
        /// </summary>
        public int GetBreakMultiple(int count)
        {
            return 1 << count;
        }

        /// <summary>
        /// Shows the rank sprite of a card; a negative number means no card.
        /// </summary>
        public void InitCardsNum(int serverNum, Image imgNum)
        {
            if (imgNum == null || serverNum < 0)
            {
                return;
            }
            string path = string.Format(PATH_CARD_BLACK_NUM, serverNum % 13);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
            {
                imgNum.sprite = obj as Sprite;
            });
        }

        public void StoreAllCardsInTable(int card)
        {
            cardsInTable.TryGetValue(card, out int count);
            cardsInTable[card] = count + 1;
        }

        public void StoreAllCardsInTable(IEnumerable<int> cards)
        {
            if (cards == null)
            {
                return;
            }
            foreach (int card in cards)
            {
                StoreAllCardsInTable(card);
            }
        }

        public XLZhuLuFormation GetZhuLuFormation(int realSeatId)
        {
            return zhuLuFormations[realSeatId];
        }

        /// <summary>
        /// A missing formation leaves the seat's current one.
        /// </summary>
        public void SetZhuLuFormation(int realSeatId, XLZhuLuFormation formation)
        {
            if (formation != null)
            {
                zhuLuFormations[realSeatId] = formation;
            }
        }

        public void XLZhuLuFormationReset()
        {
            for (int i = 0; i < zhuLuFormations.Length; i++)
            {
                zhuLuFormations[i] = new XLZhuLuFormation();
            }
        }

        /// <summary>
        /// The card-rubbing (nianpai) settings and item count; 103001 refreshes the table.
        /// </summary>
        protected void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "cuopai_product_info":
                    nianpaiProductInfo = (netpackage.registerObj as NianPaiProductInfoPackage).result;
                    break;
                case "cuopai_setting_info":
                    NianPaiSettingInfoResult setting = (netpackage.registerObj as NianPaiSettingInfoPackage).result;
                    cuopaiSetting = setting.cuopaiSetting;
                    cuopaiSwitch = setting.cuopaiSwitch;
                    cuopaiItemCount = setting.cuopaiItemCount;
                    EventCenter.Instance.SendEvent(UIEventType.UI_NIANPAI_SETTING_UPDATE);
                    break;
                case "qixing_cuopai_switch":
                    cuopaiSwitch = (netpackage.registerObj as NianPaiSettingSwitchPackage).result.cuopaiSwitch;
                    EventCenter.Instance.SendEvent(UIEventType.UI_NIANPAI_SETTING_UPDATE);
                    break;
                case "cuopai_item_update":
                    cuopaiItemCount += (netpackage.registerObj as NianPaiProductBuyPackage).result.cuopaiItemAddCount;
                    EventCenter.Instance.SendEvent(UIEventType.UI_NIANPAI_SETTING_UPDATE);
                    break;
            }
        }

        public void SendNianPaiInfo(int roomId)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ACTNianPaiProductInfoVo>("dizhu", "cuopai_product_info");
            (pkg.@params as ACTNianPaiProductInfoVo).roomId = roomId;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendNianPaiSetting()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ACTNianPaiSettingInfoVo>("dizhu", "cuopai_setting_info");
            (pkg.@params as ACTNianPaiSettingInfoVo).roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Clears the round records, the coin text and the cards seen, then raises event 61010 so
        /// listeners can refresh.
        /// </summary>
        public void ResetInfo()
        {
            scoreString = new List<string[]>();
            currentCoin = "0";
            cardsInTable.Clear();
            EventCenter.Instance.SendEvent(UIEventType.GDY_UPDATE_RECORD);
        }
    }

    /// <summary>
    /// 血流八宝管理类: the tables of xueliubabao and its duobao, mirror, baihua and zhulu modes.
    /// Queues the table messages for UITableXL, keeps the table state and sends the player's
    /// actions.
    /// </summary>
    public class XLManager : XLTableManager<XLManager>
    {
        bool isRegisterRoom;

        public bool inHighTime;
        public bool isShowDBQJ;
        public int curTableIndex;
        public List<XLSitInfo> xlSitInfoList = new List<XLSitInfo>();
        public int CurShowRecordIndex;
        public string[] CurShowRecordFlowInfo;

        /// <summary>
        /// Result pop-ups are shown one at a time; each PlayShowJiesuan takes the next one.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        /// <summary>
        /// Display names of the zhulu generals, keyed by their id (the CharacterId order the
        /// table uses for their art).
        /// </summary>
        public Dictionary<string, string> ZhuLuWuJiangNameStringDic = new Dictionary<string, string>
        {
            { "0", "刘备" }, { "1", "曹操" }, { "2", "孙权" }, { "3", "董卓" }, { "4", "关羽" }, { "5", "夏侯惇" },
            { "6", "周瑜" }, { "7", "吕布" }, { "8", "孙尚香" }, { "9", "甄姬" }, { "10", "小乔" }, { "11", "貂蝉" }
        };

        public int scoreRecordsLength => scoreString == null ? 0 : scoreString.Count;

        public bool allowChangeAfterHu => GetZhuLuFormation(0).allowChangeAfterHu;

        /// <summary>
        /// Registration is guarded by isregmsg, so a second call only returns. The table window
        /// is opened when it is not showing yet; openCallback runs once it has opened.
        /// </summary>
        public void RegisterMsg(Action openCallback = null)
        {
            if (isregmsg)
                return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);
            RegisterRoomMsg();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableXL>(_ => openCallback?.Invoke(), null);
            }
        }

        public void RegisterRoomMsg()
        {
            if (isRegisterRoom)
                return;
            isRegisterRoom = true;
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }

        public void UNRegisterMsg()
        {
            if (!isregmsg)
                return;
            isregmsg = false;
            isRegisterRoom = false;
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
        }

        void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        /// <summary>
        /// The online check is answered here; every other table message goes to the queue.
        /// </summary>
        void ProcessMsg_Table(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "check_user_online")
            {
                SendReviveCheckMsg();
                return;
            }
            actionList.Enqueue(netpackage);
        }

        /// <summary>
        /// Entering the queue of a xueliu room marks the player as queued and starts the matching
        /// animation (event 20100), as the other mode managers do.
        /// </summary>
        void ProcessMsg_Room(TMsgBody netpackage)
        {
            RoomCmdResult res = (netpackage.registerObj as RoomCmdPackage)?.result;
            if (res == null)
                return;
            if (res.action == "enter_room_queue" && MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(res.roomId))
            {
                MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(res.roomId, res.mixId);
                inQuene = true;
                Singleton<SniperAnchorMgr>.Instance.supeiResult = res;
                Singleton<DefendingAnchorMgr>.Instance._supeiResult = res;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, res.enableBaseCardItem);
            }
        }

        public void SendStartGame()
        {
            SendStartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId);
        }

        public void SendStartGame(int roomId, string mixId)
        {
            // Ids above 10000000 carry four extra trailing digits, as in the other managers.
            if (roomId > 10000000)
            {
                roomId /= 10000;
            }
            if (roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(roomId))
            {
                QDebug.LogError("血流 房间信息不正确！roomId ： " + roomId);
                return;
            }
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            MonoSingleton<RoomMgr>.Instance.DealDuoBaoModeFlag(roomId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            Sessions session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            QuickStartVo vo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            vo.playMode = session.playMode;
            vo.segment = 10;
            vo.roomId = roomId;
            vo.mixId = mixId;
            vo.innerTable = innerTable;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(vo);
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableXL>();
            }
        }

        /// <summary>
        /// Keeps the table window through the next quick start (the action name follows the
        /// other table requests; none is named by the callers).
        /// </summary>
        public void ChangeTable()
        {
            isSwitchTable = true;
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ChangeTableVo>("room", "change_table");
            (pkg.@params as ChangeTableVo).useNewQixingUI = 1;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Leaving the table ends any table change in progress.
        /// </summary>
        public void DealChangeTableInfo()
        {
            isSwitchTable = false;
        }

        public void SendChuPai(int tile)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ChuPaiVo>("table_call", "chu_pai");
            ChuPaiVo vo = pkg.@params as ChuPaiVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.tile = tile;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendGuo()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<GuoPaiVo>("table_call", "guo_pai");
            GuoPaiVo vo = pkg.@params as GuoPaiVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.fromSeatIndex = fromSeatIndex;
            vo.tile = lastGuo;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendHe()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<HuPaiVo>("table_call", "hu_pai");
            HuPaiVo vo = pkg.@params as HuPaiVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.fromSeatIndex = fromSeatIndex;
            vo.tile = lastHu;
            vo.type = heType;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Sends the bomb option at index in zhaList.
        /// </summary>
        public void SendZha(int index)
        {
            ZhaInfo zha = zhaList[index];
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ZhaPaiVo>("table_call", "zha_pai");
            ZhaPaiVo vo = pkg.@params as ZhaPaiVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.fromSeatIndex = fromSeatIndex;
            vo.patterns = zha.bombNums;
            vo.type = zha.zhaType;
            vo.tile = zha.bombTile;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendBurst(int tile)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<BaoPaiVo>("table_call", "bao_pai");
            BaoPaiVo vo = pkg.@params as BaoPaiVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.tile = tile;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Step 1 asks for the lingji strike, step 2 sends the card picked in its selection.
        /// </summary>
        public void SendLingji(int step)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<LingJiVo>("table_call", "lingji");
            LingJiVo vo = pkg.@params as LingJiVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.step = step;
            if (lingjiInfo != null)
            {
                vo.fromSeatIndex = lingjiInfo.fromSeatIndex;
                vo.tile = lingjiInfo.tile;
                vo.type = lingjiInfo.type;
            }
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Records the player's countdown auto-pick choice and sends it to the server.
        /// </summary>
        public void SetLingjiAutoSetting(bool auto)
        {
            autoLingjiState = auto;
            if (lingjiInfo != null)
            {
                lingjiInfo.auto = auto;
            }
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<LingjiAutoVo>("table_call", "auto_lingji_setting");
            LingjiAutoVo vo = pkg.@params as LingjiAutoVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.auto = auto;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendTuoGuan(bool status)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<TuoGuanVo>("table_call", "trustee");
            TuoGuanVo vo = pkg.@params as TuoGuanVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.status = status;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// actionName is the bankruptcy step (bankrupt_process, bankrupt_charging...).
        /// </summary>
        public void SendBankrupt(string actionName)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<BankruptVo>("table_call", actionName);
            BankruptVo vo = pkg.@params as BankruptVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendRevivalCoinQixing()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<RevivalCoinQixingVo>("dizhu", "revival_coin_qixing");
            RevivalCoinQixingVo vo = pkg.@params as RevivalCoinQixingVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendIOSSubscribeRevice(string freeReviveEpt)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<IOSSubscribeReviceVo>("dizhu", "sub_qixing_revive");
            IOSSubscribeReviceVo vo = pkg.@params as IOSSubscribeReviceVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.freeReviveEpt = freeReviveEpt;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendReviveCheckMsg()
        {
            MonoSingleton<RoomMgr>.Instance.SendReviveCheckMsg(tableInfo.roomId, tableInfo.tableId);
        }

        /// <summary>
        /// Asks for the detail of the round record at index.
        /// </summary>
        public void SendFlowDetail(int index)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<FlowDetailVo>("table_call", "round_flow_detail");
            FlowDetailVo vo = pkg.@params as FlowDetailVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.flowId = index;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// The card chosen from the hundred-flowers pair (answered by choose_mirror_notify).
        /// </summary>
        public void SendHundresFlowerChoose(int tile)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<HundresFlowerChooseSend>("table_call", "choose_mirror");
            HundresFlowerChooseSend vo = pkg.@params as HundresFlowerChooseSend;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.tile = tile;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendNianPaiSwitch(int state)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ACTNianPaiSettingVo>("dizhu", "qixing_cuopai_switch");
            (pkg.@params as ACTNianPaiSettingVo).cuopaiSwitch = state;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Start and end of the player rubbing a drawn card (action names follow the cuopai_*
        /// requests; none is named by the callers).
        /// </summary>
        public void SendNianPaiStart()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ACTNianPaiStartVo>("dizhu", "cuopai_start");
            ACTNianPaiStartVo vo = pkg.@params as ACTNianPaiStartVo;
            vo.roomId = tableInfo.roomId;
            vo.tableId = tableInfo.tableId;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendNianPaiEnd()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<ACTNianPaiEndVo>("dizhu", "cuopai_end");
            ACTNianPaiEndVo vo = pkg.@params as ACTNianPaiEndVo;
            vo.roomId = tableInfo.roomId;
            vo.tableId = tableInfo.tableId;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Queues the gold effect ahead of the result window when the round has one, then shows
        /// the first.
        /// </summary>
        public void HandlePlayOverWindow(XLPlayOverInfo info)
        {
            showList.Clear();
            if (info?.showEffects?.gold != null && !string.IsNullOrEmpty(info.showEffects.gold.name))
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            PlayShowJiesuan();
        }

        public void PlayShowJiesuan()
        {
            if (showList.Count == 0)
                return;
            switch (showList.Dequeue())
            {
                case JiesuanPopType.EFFECT_GOLD_POP:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>(null, null);
                    break;
                default:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanXL>(null, null);
                    break;
            }
        }
    }
}
