/*
 * Client side of the endgame level mode. The Send* methods build "dizhu" requests through
 * QMessageTools and send them with QMsgService, and every reply comes back through HandleCanjuMsg.
 * That handler dispatches on ActionName to the Parse* methods, which keep the result objects in
 * properties, copy counters and open, refresh or close DDZUIMgr windows or raise EventCenter
 * events. Calls depend on each other's state: _needOpenWindow is set when the level list is
 * requested and read when its reply arrives. LevelStartInfo from the level-info reply is read
 * later by the start view, the game-start reply and the analytics helpers. CurSelLevel and
 * CurLevelId decide which level is requested and whether it counts as already cleared.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class DDZCanjuMgr : MonoSingleton<DDZCanjuMgr>
    {
        public enum CanjuReturnView
        {
            lobby,
            mode
        }

        public enum PlayerPos
        {
            Down,
            Right,
            Up,
            Left
        }

        public CanjuReturnView ReturnView;
        public bool newCanjuSwitch { get; set; }
        public bool oldCanjuSwitch { get; set; }
        public int MaxLevelNum { get; set; }
        public int CurLevelId { get; set; }
        public int CurSelLevel { get; set; }
        public int DiamondCount { get; set; }
        public int HeartCount { get; set; }
        public int HeartMaxCount { get; set; }
        public int HeartTimeDown { get; set; }
        public string HeartWindowOpenReason { get; set; }
        public bool HallIconCanClick = true;
        public bool IsGetLVsInfoSuccess { get; set; }
        private bool _needOpenWindow = false;
        public int easyMode;

        public DDZCanjuLevelStartInfo LevelStartInfo { get; set; }
        public DDZCanjuGetHeartInfo GetHeartInfo { get; set; }
        public DDZCanjuGameStartInfo TableInfo { get; set; }
        public DDZCanjuJiesuanInfo JiesuanInfo { get; set; }

        private Dictionary<string, int> MarkLevelDic = new Dictionary<string, int>();
        private Dictionary<string, string> MarkUrlDic = new Dictionary<string, string>();
        public List<List<int>> playerCards = new List<List<int>>();

        /// <summary>
        /// Resets the success flag and hooks the message handler, so replies are only processed
        /// after this singleton has initialized.
        /// </summary>
        protected override void Init()
        {
            IsGetLVsInfoSuccess = false;

            RegisterMsgHandler();
        }

        void RegisterMsgHandler()
        {
            // One handler serves every "dizhu" reply; the action name inside the body selects the
            // branch.
            QMsgService.Instance.RegisterMsg("dizhu", HandleCanjuMsg);
        }

        void HandleCanjuMsg(TMsgBody netpackage)
        {
            // Action names not listed here are ignored without any state change.
            switch (netpackage.ActionName)
            {
                //请求 关卡列表信息
                case "endgame_v2_info":
                    ParseLevelsInfoMsg(netpackage);
                    break;
                //请求 玩牌开始信息
                case "endgame_v2_level_info":
                    ParseLevelStartMsg(netpackage);
                    break;
                //请求 恢复体力界面
                case "endgame_v2_hp_restore_ui":
                    ParseGetHeartMsg(netpackage);
                    break;
                //请求 恢复体力-单次
                case "endgame_v2_hp_restore":
                    DDZCanjuSingleHeartInfo singleHeartInfo = (netpackage.registerObj as DDZCanjuSingleHeartInfoPackage).result;
                    // The hp value is only applied when the match manager already holds detail
                    // info; otherwise the reply is dropped and no event is sent.
                    if (MonoSingleton<DDZCanjuMatchMgr>.Instance.detailInfo != null)
                    {
                        MonoSingleton<DDZCanjuMatchMgr>.Instance.detailInfo.curHp = singleHeartInfo.hp;
                        EventCenter.Instance.SendEvent(NetMsg.CanjuSingleHeartInfo, MonoSingleton<DDZCanjuMatchMgr>.Instance.detailInfo);
                    }
                    break;
                //请求 牌桌信息
                case "endgame_v2_game_start":
                    ParseGameStartMsg(netpackage);
                    break;
                //请求 结算信息
                case "endgame_v2_win_lose":
                    ParseJiesuanMsg(netpackage);
                    break;
                //请求 大厅配置信息
                case "endgame_v2_hall_info":
                    DDZCanjuHallInfo DDZCanjuHallInfo = (netpackage.registerObj as DDZCanjuHallInfoPackage).result;
                    // Each switch is on only when the server value is exactly 1; any other number
                    // turns it off.
                    newCanjuSwitch = DDZCanjuHallInfo.endgameV2Switch == 1;
                    oldCanjuSwitch = DDZCanjuHallInfo.oldEndgameSwitch == 1;
                    EventCenter.Instance.SendEvent(NetMsg.CanjuHallInfo);
                    break;
            }
        }

        private void ParseLevelsInfoMsg(TMsgBody netpackage)
        {
            DDZCanjuLevelInfo levelInfo = (netpackage.registerObj as DDZCanjuLevelInfoPackage).result;
            HallIconCanClick = true;
            MaxLevelNum = levelInfo.totalLevel;
            // When the server sends no current level, CurLevelId keeps its previous value.
            if (levelInfo.currentLevel is not null)
            {
                CurLevelId = int.Parse(levelInfo.currentLevel);
            }

            // The selection is defaulted only while none has been made (zero or less), so a level
            // picked earlier survives a refresh. It is capped at the level count. For example,
            // current level 31 with 30 levels selects 30.
            if (CurSelLevel <= 0)
            {
                CurSelLevel = CurLevelId;
                if (CurLevelId > MaxLevelNum)
                {
                    CurSelLevel = MaxLevelNum;
                }
            }

            DiamondCount = levelInfo.diamond;
            HeartCount = levelInfo.hp;
            HeartTimeDown = levelInfo.cdRemain;
            HeartMaxCount = levelInfo.hpLimit;
            easyMode = levelInfo.easyMode;

            // Counters are filled before the flag and event, so listeners of CanjuLVsInfo read the
            // new values.
            IsGetLVsInfoSuccess = true;
            EventCenter.Instance.SendEvent(NetMsg.CanjuLVsInfo);

            // With the new mode, OpenLevelSelectWindow still checks _needOpenWindow itself. With
            // the old mode, the window is opened only when the request asked for it.
            if (newCanjuSwitch)
            {
                OpenLevelSelectWindow(false);
            }
            else
            {
                if (_needOpenWindow) MonoSingleton<CanjuMgr>.Instance.TryOpenLevelSelectWindow(CanjuMgr.CanjuReturnView.lobby);
            }
        }

        private void ParseLevelStartMsg(TMsgBody netpackage)
        {
            LevelStartInfo = (netpackage.registerObj as DDZCanjuLevelStartInfoPackage).result;
            // The start view reads LevelStartInfo in OnEnable, so it must be stored before the
            // window opens.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuStartView>();
        }

        private void ParseGetHeartMsg(TMsgBody netpackage)
        {
            GetHeartInfo = (netpackage.registerObj as DDZCanjuGetHeartInfoPackage).result;
            // An already-open restore window is refreshed in place instead of being opened a
            // second time.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuGetHeartView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZCanjuGetHeartView>().SetNodesShow();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuGetHeartView>();
            }
        }

        private void ParseGameStartMsg(TMsgBody netpackage)
        {
            TableInfo = (netpackage.registerObj as DDZCanjuGameStartInfoPackage).result;
            // The heart count is taken from the reply whether or not the cost was paid.
            HeartCount = TableInfo.hp;
            if (TableInfo.hpCost.Equals("success"))
            {
                EventCenter.Instance.SendEvent(NetMsg.CanjuTableInfo, TableInfo);
                // Analytics are logged only for the current or a later level, not for replays of
                // cleared ones. The count before the cost is rebuilt from the count after it. For
                // example, hp 3 after a cost of 2 logs 5 → 3.
                if (CurSelLevel >= CurLevelId)
                {
                    MonoSingleton<GAHelper>.Instance.GANewCanjuHeartCountChange(false, CurSelLevel.ToString(), LevelStartInfo.hpCost, HeartCount + LevelStartInfo.hpCost, HeartCount);
                }
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuStartView>();
                SendReqGetHeart();
            }
        }

        private void ParseJiesuanMsg(TMsgBody netpackage)
        {
            JiesuanInfo = (netpackage.registerObj as DDZCanjuJiesuanInfoPackage).result;
            DDZCanjuTableTools.Surpass = (float)JiesuanInfo.rank;
            DDZCanjuTableTools.PlayTime = JiesuanInfo.playTime;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuJiesuan>();
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuTipView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTipView>();
            }

            // The logged heart change adds the level's heart reward to the current count, e.g.
            // reward 1 with HeartCount 4 logs 4 → 5. HeartCount itself is not changed here.
            long levelHeartCountForGA = GetLevelHeartCountForGA();
            if (levelHeartCountForGA > 0)
            {
                MonoSingleton<GAHelper>.Instance.GANewCanjuHeartCountChange(true, CurSelLevel.ToString(), levelHeartCountForGA, MonoSingleton<DDZCanjuMgr>.Instance.HeartCount, levelHeartCountForGA + MonoSingleton<DDZCanjuMgr>.Instance.HeartCount);
            }
        }

        public void SendReqHallIconInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage(cmdname: "dizhu", actionname: "endgame_v2_hall_info");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqLevelsInfo(bool needOpenWindow = false)
        {
            // Stored for the reply handler, which decides from it whether to open the level-select
            // window.
            _needOpenWindow = needOpenWindow;
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DizhuCanjuLevelsInfoVo>(cmdname: "dizhu", actionname: "endgame_v2_info");
            QMsgService.Instance.SendMsg(sendPackage);

            // Counters are zeroed once the request is sent, so anything reading them before
            // ParseLevelsInfoMsg runs sees zeros.
            HeartCount = 0;
            HeartMaxCount = 0;
            DiamondCount = 0;
            HeartTimeDown = 0;
        }

        public void SendReqLevelStartInfo(int levelId)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DDZCanjuLevelStartVo>(cmdname: "dizhu", actionname: "endgame_v2_level_info");
            (sendPackage.@params as DDZCanjuLevelStartVo).levelId = levelId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqJiesuan()
        {
            // The level, play time and result come from CurSelLevel and DDZCanjuTableTools. Status
            // is sent as 2 when IsWin is set and 3 otherwise.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DDZCanjuJiesuanVo>(cmdname: "dizhu", actionname: "endgame_v2_win_lose");
            DDZCanjuJiesuanVo param = sendPackage.@params as DDZCanjuJiesuanVo;
            param.levelId = CurSelLevel;
            param.time = DDZCanjuTableTools.PlayTime;
            param.status = DDZCanjuTableTools.IsWin ? 2 : 3;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqStartGame()
        {
            // Uses CurSelLevel. The reply is handled in ParseGameStartMsg, which either raises the
            // table event or falls back to the heart-restore UI.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DDZCanjuGameStartVo>(cmdname: "dizhu", actionname: "endgame_v2_game_start");
            (sendPackage.@params as DDZCanjuGameStartVo).levelId = CurSelLevel;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqGetHeart()
        {
            // Asks for the restore window data; the reply goes to ParseGetHeartMsg.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage(cmdname: "dizhu", actionname: "endgame_v2_hp_restore_ui");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqGetHeartInfo()
        {
            // Asks for one restore; the reply updates curHp on the match manager's detail info.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage(cmdname: "dizhu", actionname: "endgame_v2_hp_restore");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void OpenLevelSelectWindow(bool isBackFromGame = false)
        {
            // An open window is only refreshed. Otherwise it is opened only when requested or when
            // returning from a game, and the lobby is closed to make room. Click tracking is
            // skipped when returning from a game.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuLevelSelView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZCanjuLevelSelView>().RefreshUI();
            }
            else if(_needOpenWindow || isBackFromGame)
            {
                if (!isBackFromGame)
                {
                    MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.cjendgameclick);
                }
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuLevelSelView>();
            }
        }

        /// <summary>
        /// Levels are keyed by their id as a string; a level with no entry gives 0.
        /// </summary>
        public int GetMarkedValue(int levelId)
        {
            if (MarkLevelDic != null)
            {
                if (MarkLevelDic.TryGetValue(levelId.ToString(), out var marked)) return marked;
            }

            return 0;
        }

        /// <summary>
        /// The marked value is looked up as a string key; an unknown value gives an empty string.
        /// </summary>
        public string GetMarkedUrl(int markedValue)
        {
            if (MarkUrlDic != null)
            {
                if (MarkUrlDic.TryGetValue(markedValue.ToString(), out var url)) return url;
            }

            return "";
        }

        /// <summary>
        /// Builds "itemId_count," for each reward, keeping the trailing comma, e.g. two rewards
        /// give "a_1,b_2,". It returns an empty string when there is no start info or no rewards.
        /// </summary>
        public string GetRewardLogForGa()
        {
            string rewardLog = "";
            if (LevelStartInfo != null && LevelStartInfo.rewards != null)
            {
                foreach (Reward reward in LevelStartInfo.rewards)
                {
                    rewardLog += reward.itemId + "_" + reward.count + ",";
                }

                return rewardLog;
            }

            return rewardLog;
        }

        /// <summary>
        /// Returns the count of the first reward whose itemId equals that exact id, or 0 when there
        /// is none.
        /// </summary>
        public long GetLevelHeartCountForGA()
        {
            if (LevelStartInfo != null && LevelStartInfo.rewards != null)
            {
                foreach (Reward reward in LevelStartInfo.rewards)
                {
                    if (reward.itemId.Equals("item:14302")) return reward.count;
                }
            }

            return 0;
        }

        /// <summary>
        /// Concatenates each hand's card values and ends each hand with "_". An empty or null hand
        /// becomes "null_". For example, [[0,52],[],[13]] gives "1j_null_1_". A null list gives
        /// "null".
        /// </summary>
        public string GetOutCardListForGa()
        {
            if (playerCards != null)
            {
                string outCardList = "";
                foreach (List<int> cards in playerCards)
                {
                    if (cards == null || cards.Count <= 0)
                    {
                        outCardList += "null_";
                        continue;
                    }

                    foreach (int num in cards)
                    {
                        outCardList += GetCardValueFromServerNum(num);
                    }

                    outCardList += "_";
                }

                return outCardList;
            }

            return "null";
        }

        public string GetCardValueFromServerNum(int serverNum)
        {
            //服务器从0（方块A）开始，52为小王，53为大王
            //0..12为方块A到方块K
            //13..25为梅花A到梅花K
            //26..38为红桃A到红桃K
            //39..51为黑桃A到黑桃K
            string role = "";
            // The suit is dropped, so cards with the same rank in different suits give the same
            // text. Only the jokers get letters.
            if (serverNum == 52)
            {
                role = "j";
            }
            else if (serverNum == 53)
            {
                role = "J";
            }
            else
            {
                //获取并返回1..13的点数
                int value = (serverNum % 13) + 1;
                role = value.ToString();
            }

            return role;
        }
    }
}
