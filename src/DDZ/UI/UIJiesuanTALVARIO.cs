/*
 * Settlement window for this game mode, built on UIJiesuanBase by overriding its hooks. Seat ids,
 * the seat dictionary, table info, item data and the game-win record all come from the
 * UIJiesuanFourMgr singleton, which SetJiesuanMgrData fills. Win state is read from
 * TALVARIOJiesuanMgr instead. The button handlers close this window, close chats and send
 * TableExitStart before starting another round or a quick-start. Player rows are changed to show
 * table scores instead of landlord and card-count markers, and a details button opens the score
 * history.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using DDZ.Table;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using HybridCLR;
using EvmeTia;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;


namespace DDZ.UI
{
    public class UIJiesuanTALVARIO : UIJiesuanBase
    {
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Closes chats and this window, then signals table exit. Unlike ContinueFunc, it starts no
        /// new game.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(EventNames.CloseAllPlayChats);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTALVARIO>();
            EventCenter.Instance.SendEvent(EventNames.TableExitStart, 1);
        }

        /// <summary>
        /// Only closes the window; it sends no exit event.
        /// </summary>
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTALVARIO>();
        }


        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected void ContinueFunc()
        {
            // Clears the stored sniper match first, so the next round does not reuse it.
            MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTALVARIO>();
            EventCenter.Instance.SendEvent(EventNames.CloseAllPlayChats);
            EventCenter.Instance.SendEvent(EventNames.TableExitStart, 1);
            // Started last, after the table-exit event has been sent.
            MonoSingleton<TALVARIOManager>.Instance.StartGame();
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            //是否同桌坚定主播
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // Set only when a table game is in progress, before any window closes.
                SniperAnchorMgr.Instance.isTableToTable = true;
            }

            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTALVARIO>();
            EventCenter.Instance.SendEvent(EventNames.CloseAllPlayChats);
            EventCenter.Instance.SendEvent(EventNames.TableExitStart, 1);
            // Read before ClearSniperResult runs at the end of this method. If no match is stored,
            // only the windows close and the exit event fires, with no tracking or request.
            MatchResult res = SniperAnchorMgr.Instance.matchResult;
            if (res != null)
            {
                // The analytics payload is one key/value pair: key "card1" with the streamer id.
                string[] ss = { "card1", res.streamerId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", ss);
                SniperAnchorMgr.Instance.SendReqQuickStart(res.streamerId, "");
            }
            MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
        }

        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTALVARIO>();
            // Unlike ContinueFunc, this passes true to StartGame and skips the chat close and the
            // exit event.
            MonoSingleton<TALVARIOManager>.Instance.StartGame(true);
        }

        /// <summary>
        /// 重载增加事件监听
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void OnClickReportBtn(Button btn)
        {
            // The table type is set before the report window opens, so that window can read it.
            ReportMgr.Instance.tableType = 9;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        protected override void GaFinishGame()
        {
            // The round stays 0 when there is no per-player count list.
            var round = 0;
            if (gameWin.playModeCountList != null)
            {
                // The local user's position in playUserIds picks the matching entry in
                // playModeCountList, so both lists must use the same order.
                var idx = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                round = gameWin.playModeCountList[idx];
            }

            // Alternating key/value strings for the analytics event.
            string[] ss =
            {
                "product", "battling",
                "coreplay", "gandengyan",
                "session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),
                "session_round", round.ToString(),
                "result", TALVARIOJiesuanMgr.Instance.isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(), 
                "bankruptcy", isPochanSelf ? "0" : "1",
                "card9", MonoSingleton<TALVARIOManager>.Instance.gameWinData.publicmulti.ToString()
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", ss);
            // After tracking, opens the two sniper-anchor windows.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        //连赢成功打开连赢打款页面
        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set before the base handler runs, so it sees a win.
            TALVARIOJiesuanMgr.Instance.isKeepWin = true;
            TALVARIOJiesuanMgr.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }
        //连赢继续一局显示打款页面入口前的状态数据赋值
        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            // Cleared only after the base handler has run; then the streak request is sent.
            TALVARIOJiesuanMgr.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }
        protected override bool IsSelfWin()
        {
            // The result comes from TALVARIOJiesuanMgr, not from the seat rows.
            return TALVARIOJiesuanMgr.Instance.isWin;
        }

        //设置结算Data
        protected override void SetJiesuanMgrData()
        {
            //将jiesuanMgr的数据转到 jiesuan4mgr里去
            MonoSingleton<UIJiesuanFourMgr>.Instance.SetData();
        }
        //获取gameWin
        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {
            // Instead of showing rewards, this clears the small-target data on the game-win
            // record.
            gameWin.smallTarget = null;
        }

        protected override int GetMySeatId()
        {
            // Seat ids here start at 1; GetWinDescText subtracts 1 to index listSeat.
            return MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.rightSeatId;
        }

        private int GetOppositeSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.oppositeSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetGuajianItemData(seatId);

        }

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            // This mode has no video rank data.
            return null;
        }

        string GetWinDescText()
        {
            // Turns the seat id into a listSeat index (seat 2 reads listSeat[1]) and returns
            // column 4 of that row as text.
            int self = this.GetMySeatId() - 1;
            return Convert.ToString(this.listSeat[self][4]);
        }

        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // Always passes false to the base, whatever isGuide is.
            base.SetPlayersInfo(false);
            int len = this.sitForRankList.Count;
            for (int i = 0; i < len; i++)
            {
                // The score lookup uses the rank entry's showInfoIndex; the loop position i only
                // picks the UI row.
                int infoIndex = this.sitForRankList[i].showInfoIndex;

                this.playerInfos[i].Find("Root/nodeRoot/landLord").gameObject.SetActive(false);//关闭地主显示
                this.playerInfos[i].Find("Root/nodeRoot/CardCount").gameObject.SetActiveEx(false);
                this.playerInfos[i].Find("Root/nodeRoot/btn_tag").gameObject.SetActiveEx(false);
                this.playerInfos[i].Find("Root/nodeRoot/score").gameObject.SetActiveEx(true);
                Text countText = this.playerInfos[i].Find("Root/nodeRoot/score/scoreTxt").GetComponent<Text>();
                GameObject guantou = this.playerInfos[i].Find("Root/nodeRoot/guantou").gameObject;
                ShowTableScoreAndGuangTou(countText, infoIndex, guantou);
            }
            Button Button_xiangqing = this.transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            Button_xiangqing.gameObject.SetActiveEx(true);
            // Clearing listeners first keeps repeated calls from stacking duplicate click
            // handlers.
            Button_xiangqing.onClick.RemoveAllListeners();
            Button_xiangqing.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISJTScoreRecordView>();
            });
        }

        private void ShowTableScoreAndGuangTou(Text countText, int seatIndex, GameObject guantou)
        {
            // Reads the score by seat index. guantou is shown only when the score is exactly 0, so
            // 0 shows it while -3 or 5 hide it.
            int score = gameWin.scores[seatIndex];
            countText.text = GameCommon.ConvertLongNum2DisplayStr(score);
            guantou.SetActiveEx(score == 0);
        }

        protected override void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO,
            GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO,
            GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            // Column 1 of the seat row is treated as a flag: any non-zero value counts.
            var isKick = Convert.ToInt64(listSeat[showInfoIndex][1]) != 0;
            // Second value of the seat's limit entry; only the value 1 brings up the tip below.
            var pow = gameWin.limitInfo[showInfoIndex][1];
            var gbRect = tipsGO.GetComponent<RectTransform>();
            // The capped-loss tip appears only for the local seat, when the limit code is
            // 1 and listSeat column 1 is non-zero.
            if (GetMySeatId() - 1 == showInfoIndex && pow == 1 && isKick)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                fengdingGO.SetActive(false);
                Text tipsTxt = tipsTxtGO.GetComponent<Text>();
                tipsTxt.text = "对局结束结算，输币受场次封顶";
                // Keeps the width and sets the bubble height to the text's preferred height plus
                // 20 units of padding.
                gbRect.sizeDelta = new Vector2(gbRect.sizeDelta.x, tipsTxt.preferredHeight + 20);
                // Added to bubbleList, which the base class holds.
                bubbleList.Add(tipsGO);
            }
            else fengdingGO.SetActive(false);
        }

    }
}
